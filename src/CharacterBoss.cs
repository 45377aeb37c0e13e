/*
 * Base behaviour for bosses. Each Update runs a periodic howl, which pulses the main camera's
 * MotionBlur, and a short knockback after a blaster hit. The first howl comes after a random 10–30
 * s and later ones every 7–15 s. Setting HowlOff freezes both the timer and any blur ramp in
 * progress. AddListDestructions and UnitRemove maintain the shared GlobalBase destruction list
 * that subclasses sweep.
 */
using System;
using UnityEngine;

public class CharacterBoss : MonoBehaviour, IBlaster {
    bool howl;
    bool staHowl;
    bool stoping;
    bool howlOff;
    float blurMotion;
    float timeHowl;
    float timeToHowl;
    float stopingTime;
    MotionBlur mb; //пост эффект босс

    private bool targetBlaster;
    protected Transform _transform; 
    
	void Awake () {
		useGUILayout = false;
	}

    /// <summary>
    /// Caches the transform and the camera's MotionBlur. Howl uses mb, so it must not run before
    /// this.
    /// </summary>
    protected virtual void Start () { 
		_transform = transform;
        mb = Camera.mainCamera.gameObject.GetComponent <MotionBlur> ();
        timeToHowl = UnityEngine.Random.Range (10f, 30f);
    }

    protected void UnitRemove (IBossDestructions unit){
        unit.Destruction ();
        GlobalBase.instance.listUnitDestructions.Remove (unit);
    }

    public static void AddListDestructions (IBossDestructions unit) {
        GlobalBase.instance.listUnitDestructions.Add (unit);
    }

    protected virtual void Update () {
        HowlCikl ();
        Stoping ();
    }

    /// <summary>
    /// Restarts the blur from 0. HowlCikl then ramps it up to 0.8, back down to 0, and disables the
    /// effect.
    /// </summary>
    protected void Howl (bool noSound) {
        if (!noSound) {
            Sound.Play(ControllerAudio.thisLink.clipHowl);
        }
        howl = true;
        staHowl = false;
        blurMotion = 0f;
        mb.blurAmount = blurMotion;
        mb.enabled = true;
    }
    protected void HowlCikl (){
        // The timer uses Time.deltaTime while the blur ramp uses ControllerGamePause.deltaTime.
        if (!HowlOff) {
            timeHowl += Time.deltaTime;
            if (timeHowl > timeToHowl) {
                timeToHowl = UnityEngine.Random.Range (7f, 15f);
                timeHowl = 0;
                Howl (false); 
            }
            if (howl) {
                if (!staHowl) {
                    blurMotion += ControllerGamePause.deltaTime;
                    mb.blurAmount = blurMotion;
                    if (blurMotion >= 0.8f) {
                        staHowl = true;
                    }                                                                
                } else {
                    blurMotion -= ControllerGamePause.deltaTime;
                    mb.blurAmount = blurMotion;
                    if (blurMotion <= 0) {
                        blurMotion = 0;
                        howl = false;
                        mb.enabled  = false;
                    }
                }
            }
        }
    }

    void Stoping () {
        if (stoping) {
            // Moves back 1.5 units per second for a little over one second, about 1.5 units in
            // all.
            _transform.position -= _transform.forward * 1.5f * Time.deltaTime;
            stopingTime += Time.deltaTime;
            if (stopingTime > 1) {
                stoping = false;
                stopingTime = 0;
            }
        }
    }

    public virtual void BlasterContact () {
        // Howls without the normal howl clip and plays the blaster-howl clip instead.
        stoping = true;
        Howl (true);
        Sound.Play(ControllerAudio.thisLink.clipBossBlasterHowl);
    }

    public bool TargetBlaster {
        get {
            return targetBlaster;
        }
        set {
            targetBlaster = value;
        }
    }

    protected bool HowlOff {get {
            return howlOff;
        }
        set {
            howlOff = value;
        }    
    }
}
