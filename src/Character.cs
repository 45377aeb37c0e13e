/*
 * Base class for characters that walk the map grid one cell at a time. Go alternates between two
 * phases. In the step phase the character moves between cells; in the stop phase at a cell it
 * checks the map unit there, runs that unit's action when its tag is in the reaction list, and
 * asks ToGoing whether to move on. Each call also checks for floor under the character; with no
 * floor it falls under a Rigidbody and is removed after one second. Subclasses must call
 * StartCharacter and set AddReactionUnit in Start, then ActivateMove enables motion.
 */
using UnityEngine;

public abstract class Character : Moving, IBlaster {
    protected bool activateMove = false;
	Transform[] transComp;
	/// <summary>
	/// Starts false, so the first Go call begins in the stop phase at the starting cell.
	/// </summary>
	bool step; //true - going,   false - stoping
    bool droping;   //падает
    CharacterShadow shadow;

    /// <summary>
    /// Child transforms are cached before the shadow is created, so the shadow is not in transComp
    /// and ShowCharacter toggles it separately. Must run before ActivateMove or ShowCharacter,
    /// which both use shadow.
    /// </summary>
    protected void StartCharacter () {
		StartMoving ();
		transComp = GetComponentsInChildren<Transform> ();
		MyCollision.Add (this);
		shadow = new CharacterShadow (gameObject.transform, someScale * 1.5f);
		shadow.Show = false;
    }

    public void ActivateMove (){
        shadow.Show = true;
        activateMove = true;
        Stop = false;
    }

    protected UnitTag[] AddReactionUnit {set {
            reactionUnit = value;
        }
    }


	/// <summary>
	/// When CharacterGoing finishes a step it flips step to false, so the second check runs the
	/// stop phase in the same tick. A switch from stop to going only takes effect on the next call.
	/// The drop check runs even while Stop is true, and falling sets Stop.
	/// </summary>
	protected void Go () {
		if (!Stop) {
            // ON/OFF ход с клетки на клетку
			if (step) {
                CharacterGoing();
			} 
            // ON/OFF 0.2 секунд на границе между клетками
            if (!step){
                CharacterStoping();
            }
		}
        // падает
        CharacterDroping();
	}


    void CharacterGoing (){
        ToCenter = false;  // не в центре клетки
        Step (); //ход с клетки на клетку (если не в стоп-режиме)
        // закончился ход с клетки на клетку
        if (StepComliting >= 1) {
            step = !step;
            StepComliting = 0;
            SetSortPosition ();
            ToCenter = true; // центр клетки
        }
        Turn (); // плавный поворот на *90 данной оси
        MoveBack (); // проверка нужно ли немного сдать назад, чтоб не было соприкосновения
    }

    /// <summary>
    /// Runs on every tick of the stop phase, so the cell's unit action and InStopOnAction can fire
    /// more than once at the same cell. The unit action always runs before InStopOnAction.
    /// </summary>
    void CharacterStoping (){
        
        IUnit u = Map.instance.Data (RetX, RetZ);
        if (u != null){
            if(ReactionIs(u.TagUnit)){
                IUnitAction ua = u as IUnitAction;
                if(ua != null){ ua.UnitAction(this); }
            }
            InStopOnAction (u.TagUnit);
        }

        bool turnOfStop = false;
        // While pauseMove is positive, ToGoing is not asked and NotRoad runs each tick. For
        // example, a pause of 0.3 with 0.02 s ticks gives about 15 ticks of NotRoad before ToGoing
        // is called.
        if (pauseMove <= 0) {
            turnOfStop = ToGoing ();
        }
        if (pauseMove > 0) {
            turnOfStop = false;
            pauseMove -= Time.deltaTime;
        }
        
        if (turnOfStop){
            step = !step;
            YesRoad ();
        }else {
            NotRoad ();
        }
    }

    public virtual void NotRoad (){}
    public virtual void YesRoad (){}
    float pauseMove; //тормоз в стоп-режиме
    protected float PauseGoingInStop {set {
            pauseMove = value;
        }
    }
    
    void CharacterDroping (){
        // The shadow is set to null after removal, so it is removed only once.
        if (DropCikl () && shadow != null) {
            shadow.Remove ();
            shadow = null;
        }
    }

    public virtual void InStopOnAction (UnitTag tag){ }

    /// <summary>
    /// Linear scan of reactionUnit, which must already be assigned through AddReactionUnit when the
    /// first occupied cell is reached.
    /// </summary>
    bool ReactionIs (UnitTag tag) {
        foreach (UnitTag t in reactionUnit) {
            if (t == tag) {
                return true;
            }
        }
        return false;
    }
    UnitTag[] reactionUnit;
    /// <summary>
    /// Default rule: continue only when there is floor at the current cell and MapFence.FenceIsTurn
    /// accepts this character.
    /// </summary>
    public virtual bool ToGoing (){
        if (MapFloor.FloorIs (RetX, RetZ) && MapFence.FenceIsTurn (this)) {
           return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing and returns false while Immortality is set. Otherwise it runs the subclass
    /// hook, unregisters from MyCollision and destroys the GameObject.
    /// </summary>
    public bool RemoveCharacter (){
        if (!Immortality) {
            RemoveCharacterIn ();
            MyCollision.Del (this);
			Destroy (gameObject);
            return true;
        }
        return false;
    }
    protected virtual void RemoveCharacterIn() {}

    public bool ShowCharacter {set {
				shadow.Show = value;
                // Covers every renderer found at StartCharacter, including the root's own.
                foreach (Transform t in transComp) {
					if(t.renderer != null){
						t.renderer.enabled = value;
					}
                }
        }
    }

    /// <summary>
    /// Only acts between cells. It finds a nearby non-stopped mover with the same tag and steps
    /// back when this character's coordinate on its movement axis is at or past the other's: at
    /// most for down and left, at least for up and right.
    /// </summary>
    public void MoveBack (){
        if (!Center) {
            Moving m = MyCollision.ScanToMove (this, tag, LocalSize);
            if (m != null && !m.Stop) {
                if (Direction == MoveTo.down && RetZf <= m.RetZf) {
                    StepBack ();
                }
                if (Direction == MoveTo.left && RetXf <= m.RetXf) {
                    StepBack ();
                }
                if (Direction == MoveTo.up && RetZf >= m.RetZf) {
                    StepBack ();
                }
                if (Direction == MoveTo.right  && RetXf >= m.RetXf) {
                    StepBack ();
                }
            }
        }
    }

    //------------------------------- Droping
    bool DropCikl () {
        // Once droping is set, DropTest no longer runs, and DropTime starts in the same call that
        // set it.
        if(!droping){DropTest ();}
        if (droping){DropTime ();}
        return droping;
    }
    /// <summary>
    /// Entering a fall makes the character immortal and stopped, so blaster hits and enemy contact
    /// cannot remove it mid-fall.
    /// </summary>
    void DropTest () {
        if (!MapFloor.FloorIs (RetX, RetZ)) {
            droping = true;
            Stop = true;
            Immortality = true;
            // The Rigidbody is added before DropingTurn because subclass overrides apply torque to
            // it.
            gameObject.AddComponent <Rigidbody> ();
            DropingTurn ();
            // Push of 70: up goes toward -z, down toward +z, right toward -x, left toward +x.
            if (Direction == MoveTo.up){ gameObject.rigidbody.AddForce (new Vector3(0, 0, -70)); }
            if (Direction == MoveTo.down){ gameObject.rigidbody.AddForce (new Vector3 (0,0,70));  }
            if (Direction == MoveTo.right){ gameObject.rigidbody.AddForce (new Vector3 (-70,0,0)); }
            if (Direction == MoveTo.left){ gameObject.rigidbody.AddForce (new Vector3 (70,0,0)); }
            Sound.Play (ControllerAudio.thisLink.clipFall);
        }
    }
    
    float dropTime = 0;
    void DropTime () {
        // Accumulates fixedDeltaTime per call, so the one-second fall assumes one call per fixed
        // step.
        dropTime += Time.fixedDeltaTime;
        if (dropTime > 1) {
            Instantiate (ControllerObjectLoad.TeleportIn, RetVector3, new Quaternion());
            // Immortality is cleared first because RemoveCharacter refuses immortal characters.
            Immortality = false;
            RemoveCharacter ();
        }
    }
    protected virtual void DropingTurn () { }

    public void BlasterContact () {
        RemoveCharacter ();
    }

    bool targetBlaster;
    public bool TargetBlaster {
        get {
            return targetBlaster;
        }
        set {
            targetBlaster = value;
        }
    }
}
