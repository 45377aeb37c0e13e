/*
 * Boss that howls as soon as it starts and chases the sheep. Each Update it turns on the
 * horizontal plane toward the sheep and advances 1.2 units per second along its forward axis. It
 * kills the sheep inside its 2.3 zone and removes at most one player arrow per frame from that
 * zone. During the base knockback of 1.5 units per second, the net motion is 0.3 units per second
 * backward.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBoss2 : CharacterBoss {
    protected override void Start () {
        base.Start (); 
        Howl (false);
    }

    protected override void Update () {
        base.Update (); 
        if (GlobalBase.instance.CameraGoToSheep != null) {
            // The Slerp factor of 2·dt turns part of the way each frame. If there is no sheep, the
            // boss keeps moving straight ahead.
            _transform.rotation = Quaternion.Slerp (_transform.rotation,  
                                                    Quaternion.LookRotation (new Vector3 (GlobalBase.instance.CameraGoToSheep.position.x, 0, GlobalBase.instance.CameraGoToSheep.position.z) - 
                                                                             new Vector3 (_transform.position.x, 0, _transform.position.z)), 2 * Time.deltaTime);  
        }
        _transform.position += _transform.forward * 1.2f * Time.deltaTime;
        KillSheep ();
        SearchArrow ();
    }

    Transform sheep;
    CharacterSheep objSheep;
    void KillSheep (){
        if (sheep == null) {
            sheep = GlobalBase.instance.CameraGoToSheep;
        }
        if (sheep != null) {
            if(objSheep == null){
                objSheep = sheep.GetComponent <CharacterSheep> ();
            }
            if (!objSheep.Immortality) {
                // The sheep is killed only when both its x and z are within 2.3 of the boss.
                if (Distance(sheep.position.x, sheep.position.z)) {                               
                    Sound.Play (ControllerAudio.thisLink.clipHowl);
                    Vector3 v = objSheep.RetVector3;
                    LightFlashFX.Create (new Vector3(v.x, 0.3f, objSheep.RetVector3.z), new Color(0, 0, 1), 15);
                    Instantiate (ControllerObjectLoad.thisLink.FXParticleSheepDead, objSheep.RetVector3, new Quaternion());    
                    objSheep.RemoveCharacter ();
                    Sound.Play (ControllerAudio.thisLink.clipsSheepCry); 
                }
            }
        }
    }
    
    void SearchArrow () {
        foreach (KeyValuePair<Vector3, IUnit> k in Map.instance.data){
            IUnit u = k.Value;
            if (u != null && u.TagUnit == UnitTag.ArrowPlayer) {
                ArrowPlayer a = u as ArrowPlayer;
                // The arrow position is truncated to int for ArrowRemove. The loop stops after the
                // first arrow it removes.
                if (Distance(a.GetPosX, a.GetPosZ)) {
                    int x = (int)a.GetPosX;
                    int z = (int)a.GetPosZ;
                    ArrowPlayer.ArrowRemove (x, z);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True only when both axes are within 2.3, so the test zone is square rather than round.
    /// </summary>
    bool Distance(float x, float z) {
        if (GlobalBase.Distance(x, _transform.position.x) < 2.3f) {                               
            if (GlobalBase.Distance(z, _transform.position.z) < 2.3f) {                               
                return true;
            }
        }
        return false;
    }
}
