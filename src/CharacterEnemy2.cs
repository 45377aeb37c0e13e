/*
 * Faster enemy, at speed 1, that reacts only to player arrows. At an arrow cell the unit action
 * runs first, then InStopOnAction eats the arrow, speeds the animation and pauses 0.3 s before
 * moving on. Its ToGoing lets MapFloor.FloorTurn steer it whenever no fence faces its direction.
 * It skips that steering on the first decision after eating an arrow.
 */
using UnityEngine;

public class CharacterEnemy2 : Character {
    Moving colmove;
    bool inDrop;

	void Start(){
        Speed = 1;
        StartCharacter ();
        AddReactionUnit = new UnitTag[]{UnitTag.ArrowPlayer};
    }

    void FixedUpdate () {
        if (activateMove) {
            Go ();
            Contact ();
        }
	}

    void Contact () {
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

    public override void InStopOnAction (UnitTag tag) {
        if (tag == UnitTag.ArrowPlayer) {
            // Removing the arrow here means later stop ticks at this cell no longer find it.
            ArrowPlayer.ArrowRemove (RetX, RetZ);
            AnimTimeFast (0.3f, 4.5f);
            PauseGoingInStop = 0.3f;
            // Because of the pause, inDrop is first read by the ToGoing call made once the 0.3 s
            // has passed.
            inDrop = true;
        }
    }

    public override bool ToGoing (){
        // FloorTurn is called once here with its result ignored. The second call below decides
        // canGo, replacing the fence result, whenever no fence faces the current direction.
        if (!inDrop && !MapFence.FenceIs (RetX, RetZ, Direction)) {
            MapFloor.FloorTurn (this);
        }
        bool canGo = MapFloor.FloorIs (RetX, RetZ);
        if (canGo) {
            canGo = MapFence.FenceIsTurn (this);
            if (!inDrop && !MapFence.FenceIs (RetX, RetZ, Direction)) {
                canGo = MapFloor.FloorTurn (this);
            }
        }
        // Cleared after every decision, so an arrow affects only one ToGoing call.
        inDrop = false;
        return canGo;
    }
    
    protected override void DropingTurn () {                 
        gameObject.rigidbody.AddRelativeTorque (new Vector3(190, 0, 0));                                                 
        Sound.Play (ControllerAudio.thisLink.clipEnemyFall); 
        ControllerScores.AddScores (ControllerScores.HowMuch.EnemyFall2, transform.position); 
    }

    protected override void RemoveCharacterIn() {
        ControllerScores.AddScores (ControllerScores.HowMuch.RemoveEnemy2, transform.position);
    }
}
