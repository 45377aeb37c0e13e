/*
 * Boss that chases the sheep like CharacterBoss2 and smashes every registered destruction unit
 * within 3.5, with no tag filter. Each blaster hit adds damage. At shotBlasterToDesroy hits, which
 * defaults to 5, it halves Time.timeScale, stops howling and starts sinking with repeated
 * explosions. Below y −5 it triggers the exit teleport once and restores timeScale to 1. Below −20
 * it destroys itself.
 */
using System;
using UnityEngine;

public class CharacterBoss3 : CharacterBoss {
    public int shotBlasterToDesroy = 5; 
    public Transform boss; 
    int damage;
    bool destroyBoss;
    bool showTeleport;
    float timeExp;

    protected override void Start () {
        base.Start (); 
        Howl (false);
        boss.animation.Play ();
    }

    protected override void Update () {
        base.Update (); 
        if (destroyBoss) {
            DestroyBoss ();
        }
        if (!destroyBoss) {
            MoveBoss();
        }
    }
    
    void MoveBoss () {
        if (GlobalBase.instance.CameraGoToSheep != null) {
            _transform.rotation = Quaternion.Slerp (_transform.rotation,  
                                                    Quaternion.LookRotation (new Vector3 (GlobalBase.instance.CameraGoToSheep.position.x, 0, GlobalBase.instance.CameraGoToSheep.position.z) - 
                                                                             new Vector3 (_transform.position.x, 0, _transform.position.z)), 2 * Time.deltaTime);  
        }
        _transform.position += _transform.forward * 1.2f * Time.deltaTime;
        // UnitRemove shrinks the list, so i-- revisits the entry shifted into slot i.
        for (int i = 0; i <  GlobalBase.instance.listUnitDestructions.Count; i ++) {
            IBossDestructions u = GlobalBase.instance.listUnitDestructions [i];
            if (GlobalBase.Distance (_transform.position, u.TransformUnit.position) < 3.5f){
                Instantiate (ControllerObjectLoad.TeleportIn, u.TransformUnit.position, new Quaternion());
                Sound.Play (ControllerAudio.thisLink.clipsDestroyLevel);
                UnitRemove (u);
                i--;
            }
        }
    }

    void DestroyBoss () {
        // The target uses the camera's full position but the boss's position with y set to 0.
        _transform.rotation = Quaternion.Slerp (_transform.rotation,  
                                                Quaternion.LookRotation (new Vector3 (Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, Camera.mainCamera.transform.position.z) - 
                                                                         new Vector3 (_transform.position.x, 0, _transform.position.z)), 1 * Time.deltaTime);  
        // Sinks 4 units per second along its up axis. Starting near y 0 and roughly upright, it
        // passes −5 after about 1.25 s of game time, which is 2.5 s of real time at timeScale 0.5.
        _transform.position -= _transform.up * 4 * Time.deltaTime;  
        // timeExp starts at 0, so the first explosion comes at once and later ones every 0.4 s.
        // Each lands on a sphere of radius 2 around the boss.
        if (timeExp <= 0) {
            ControllerCamera.Shaking (Camera.main, 55);
            Sound.Play(ControllerAudio.thisLink.MineExplorer);
            Vector3 v = _transform.position + UnityEngine.Random.onUnitSphere * 2;
            Instantiate(ControllerObjectLoad.FxExplorerBoss, v, new Quaternion()); 
            LightFlashFX.Create (v, new Color(0, 0, 1), 15);
            timeExp = 0.4f;
        }else {
            timeExp -= Time.deltaTime;
        }
        if (!showTeleport && _transform.position.y < -5) {
            showTeleport = true;
            TeleportExitLevel.GetTeleport.PlayFX ();
            Time.timeScale = 1;
        }
        if (_transform.position.y < -20) {
            Destroy (gameObject);
        }
    }
    

    public override void BlasterContact () {
        base.BlasterContact (); 
        damage ++;
        // The base call still runs, so the destroying hit also causes knockback and the blaster
        // howl.
        if (damage >= shotBlasterToDesroy) {
            destroyBoss = true;
            HowlOff = true;
            Time.timeScale = 0.5f;
        }
    }
}
