/*
 * Boss that waits idle, with howling off, until the sheep comes within 0.5 of the activator point.
 * The activator's position is copied in Start and its object destroyed. Once activated, each
 * Update runs the three animation stage machines, then picks a facing from the angle to the sheep.
 * It then moves toward the sheep, destroys nearby fences and decorations, and kills the sheep on
 * close approach. A new facing set by LookToSheep is acted on by the animation methods on the next
 * Update.
 */
using UnityEngine;

public class CharacterBoss1 : CharacterBoss {
    public float speed = 0.3f;
    public Transform boss;
    enum AnimMode {CloseAll, CloseF_OpenR, CloseR_OpenF, None}
    AnimMode animMode = AnimMode.None; 
    public Light[] lights;
    public Transform pointActivator;
    int animModeStadia;
    int lookTo;
    bool move;
    Vector3 pointActivatorPos;
    Transform sheep;
    CharacterSheep objSheep;
    
    protected override void Start () {
        base.Start ();
        HowlOff = true;
        pointActivatorPos = pointActivator.position;  
        Destroy (pointActivator.gameObject);
    }

    protected override void Update () {
        base.Update ();
        // The sheep transform is fetched again whenever the cached one is gone.
        if (sheep == null) {
            sheep = GlobalBase.instance.CameraGoToSheep;
        }
        PointActivator ();
        if (move) {
            AnimationCloseF_OpenR (); 
            AnimationCloseR_OpenF (); 
            AnimationCloseAll (); 
            LookToSheep ();
            Move ();
            DestroyLevel ();
            KillSheep ();
        }
    }

    void Move () {
        if (sheep != null) {
            // Closes a fixed fraction of the gap per second, so it slows as it nears. With a gap
            // of 10, speed 0.3 and dt 0.02, it moves 0.06 this frame.
            Vector3 v = (sheep.position - _transform.position) * speed * Time.deltaTime;
            _transform.position += v;
        }
    }

    void KillSheep (){
        if (sheep != null) {
            if(objSheep == null){
                objSheep = sheep.GetComponent <CharacterSheep> ();
            }
            // An immortal sheep, for example one that is falling, is skipped. The x and z axes are
            // each compared against 2.3 separately.
            if (!objSheep.Immortality) {
                Vector3 pos = sheep.position; 
                if (GlobalBase.Distance(pos.x, _transform.position.x) < 2.3f) {                               
                    pos = sheep.position;
                    if (GlobalBase.Distance(pos.z, _transform.position.z) < 2.3f) {                               
                        Vector3 v = objSheep.RetVector3;
                        LightFlashFX.Create (new Vector3(v.x, 0.3f, objSheep.RetVector3.z), new Color(0, 0, 1), 15);
                        Instantiate (ControllerObjectLoad.thisLink.FXParticleSheepDead, objSheep.RetVector3, new Quaternion());    
                        objSheep.RemoveCharacter ();
                        Sound.Play (ControllerAudio.thisLink.clipsSheepCry); 
                    }
                }
            }
        }
    }

    void DestroyLevel () {
        for (int i = 0; i <  GlobalBase.instance.listUnitDestructions.Count; i ++) {
            IBossDestructions u = GlobalBase.instance.listUnitDestructions [i];
            IUnit tUnit = u as IUnit; 
            if (tUnit != null) {
                // Only fences and decorations are destroyed here, and only those that also
                // implement IUnit.
                if (tUnit.TagUnit == UnitTag.Fence || tUnit.TagUnit == UnitTag.Decoration){
                    if (GlobalBase.Distance (_transform.position, u.TransformUnit.position) < 3.5f){
                        Instantiate (ControllerObjectLoad.TeleportIn, u.TransformUnit.position, new Quaternion());
                        Sound.Play (ControllerAudio.thisLink.clipsDestroyLevel);
                        UnitRemove (u);
                        // UnitRemove removes the entry from the list, shifting the next entry into
                        // slot i. The decrement makes the loop revisit that slot. For example,
                        // after removing index 2, the old index 3 is checked as the new index 2.
                        i--;
                    }
                }
            }
        }
    }

    void PointActivator (){
        if (!move && sheep != null) {
            if (GlobalBase.Distance(sheep.position, pointActivatorPos) <= 0.5f){
                Go ();
            }
        }
    }

    void Go () {
        HowlOff = false;
        move = true;
        Howl (false);
    }

    void LookToSheep () {
        if (sheep != null) {
            // Atan2(dx, dz) is measured from +z toward +x, in −π..π. A sheep straight along +x
            // gives about 1.57, which is band 2 and mode CloseR_OpenF.
            float r = Mathf.Atan2 (sheep.position.x - _transform.position.x, sheep.position.z - _transform.position.z);
            int pre = lookTo;
            if (r > -0.75f && r < 0.75f) { 
                lookTo = 1; 
            }
            if (r >= 0.75f && r < 2.25f) { 
                lookTo = 2;  
            }
            if (r >= 2.25f || r < - 2.25f) { 
                lookTo = 3;  
            }
            if (r <= -0.75f && r >= -2.25f) { 
                lookTo = 4;  
            }
            // Bands 3 and 4 both map to CloseAll. The mode is reset only when it actually changes,
            // so the stage machine is not restarted every frame.
            if (lookTo == 1 && animMode != AnimMode.CloseF_OpenR) SetAnim (AnimMode.CloseF_OpenR);
            if (lookTo == 2 && animMode != AnimMode.CloseR_OpenF) SetAnim (AnimMode.CloseR_OpenF);
            if (lookTo == 3 && animMode != AnimMode.CloseAll) SetAnim (AnimMode.CloseAll);
            if (lookTo == 4 && animMode != AnimMode.CloseAll) SetAnim (AnimMode.CloseAll);
            // lookTo starts at 0, so the first call always sets a light. lights needs at least 4
            // entries.
            if (pre != lookTo) {
                ShowLight (lookTo - 1);
            }
        }
    }
    
    void AnimationCloseAll () {                                   
        // Acts only while some clip is playing. It closes whichever side, F or R, is active and
        // then stays at stage 1. If nothing is playing it waits at stage 0.
        if (animMode == AnimMode.CloseAll && animModeStadia == 0) {
            if (boss.animation.isPlaying){
                if (boss.animation.IsPlaying ("OpenF") || boss.animation.IsPlaying ("LoopF") || boss.animation.IsPlaying ("CloseF")) {
                    boss.animation.Play ("CloseF");    
                }else {
                    boss.animation.Play ("CloseR"); 
                }
                animModeStadia ++;
            }
        }
    }
    
    void AnimationCloseR_OpenF () {                                   
        if (animMode == AnimMode.CloseR_OpenF) {
            // Stage 0 closes R if an R clip is running. Stage 1 waits for all clips to end, then
            // opens F. Stage 2 waits again, then loops F. If nothing was playing at stage 0, OpenF
            // starts in the same call.
            if (animModeStadia == 0) {
                if (boss.animation.IsPlaying ("OpenR") || boss.animation.IsPlaying ("LoopR") || boss.animation.IsPlaying ("CloseR")) {
                    boss.animation.Play ("CloseR");    
                }
                animModeStadia ++;                                               
            }
            if (animModeStadia == 1 && !boss.animation.isPlaying) {
                boss.animation.Play ("OpenF");    
                animModeStadia ++;
            }
            if (animModeStadia == 2 && !boss.animation.isPlaying) {
                boss.animation.Play ("LoopF");    
                animModeStadia ++;
            }
        }
    }

    void AnimationCloseF_OpenR () {                                   
        if (animMode == AnimMode.CloseF_OpenR) {
            // Mirror of AnimationCloseR_OpenF with the F and R clips swapped.
            if (animModeStadia == 0) { 
                if (boss.animation.IsPlaying ("OpenF") || boss.animation.IsPlaying ("LoopF") || boss.animation.IsPlaying ("CloseF")) {
                    boss.animation.Play ("CloseF");    
                }
                animModeStadia ++;                   
            }
            if (animModeStadia == 1 && !boss.animation.isPlaying) {
                boss.animation.Play ("OpenR");    
                animModeStadia ++;
            }
            if (animModeStadia == 2 && !boss.animation.isPlaying) {
                boss.animation.Play ("LoopR");    
                animModeStadia ++;
            }
        }
    }

    /// <summary>
    /// Resetting the stage to 0 restarts the chosen sequence from its first step.
    /// </summary>
    void SetAnim (AnimMode a) {
        animMode = a;
        animModeStadia = 0;    
    }

    void ShowLight (int id) {
        for (int i = 0; i < 4; i ++) {
            if (i == id) {
                lights[id].enabled = true;
            }else {
                lights [i].enabled = false;
            }
        }
    }
}
