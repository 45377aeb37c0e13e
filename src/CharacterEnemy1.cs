/*
 * Enemy that moves at speed 0.7 and reacts to player arrows, the ArrowTo and rotate arrows, and
 * one-way teleports. After ActivateMove, each fixed step runs the grid movement and then a contact
 * check. A non-immortal sheep within 0.45 is killed, with effects and sounds. Falling adds spin
 * torque and falling-enemy scores, and removal adds removal scores.
 */
using UnityEngine;

public class CharacterEnemy1 : Character {
    Moving colmove;

    void Start () {
        Speed = 0.7f;
        StartCharacter ();   
        AddReactionUnit = new UnitTag[]{UnitTag.ArrowPlayer, UnitTag.ArrowTo1, UnitTag.ArrowTo2, UnitTag.ArrowTo4, UnitTag.ArrowRotate, UnitTag.TeleportOne};
    }

    void FixedUpdate () {
        if (activateMove) {
            Go ();
            Contact ();
        }
	}
    void Contact () {
        // The cast below assumes any mover tagged Sheep is a Character. RemoveCharacter still does
        // nothing if that sheep is immortal.
        colmove = MyCollision.Scan (this, "Sheep", 0.45f);
        if (colmove != null && !colmove.Immortality) {
            AnimTimeFast (0.5f, 4);
            Vector3 v = colmove.RetVector3;
            LightFlashFX.Create (new Vector3(v.x, 0.3f, colmove.RetVector3.z), new Color(0, 0, 1), 15);
            Instantiate (ControllerObjectLoad.thisLink.FXParticleSheepDead, colmove.RetVector3, new Quaternion());
            ((Character)colmove).RemoveCharacter ();
            Sound.Play (ControllerAudio.thisLink.clipEnemyAttack); 
            Sound.Play (ControllerAudio.thisLink.clipsSheepCry); 
        }
    }
    
    protected override void DropingTurn () {                 
        // The Rigidbody this torque uses is added by DropTest before DropingTurn is called.
        gameObject.rigidbody.AddRelativeTorque (new Vector3(100, 0, 0));                                              
        Sound.Play (ControllerAudio.thisLink.clipEnemyFall); 
        ControllerScores.AddScores (ControllerScores.HowMuch.EnemyFall1, _transform.position);
    }

    protected override void RemoveCharacterIn() {
        ControllerScores.AddScores (ControllerScores.HowMuch.RemoveEnemy1, _transform.position);
    }
}
