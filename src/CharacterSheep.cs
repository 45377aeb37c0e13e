/*
 * The sheep (tag "Sheep"): walks the board like the enemies and reacts to the arrows and the level
 * elements. It counts itself in GlobalBase; the first one is the sheep the camera follows. When the
 * last sheep is gone, the level completed or the sheep-over panel shows.
 */
using UnityEngine;

public class CharacterSheep : Character {
	const float SPEED = 1;
	float fastTime;

	protected override void Awake () {
		base.Awake ();
		GlobalBase.instance.SheepsCount++;
		if (GlobalBase.instance.CameraGoToSheep == null) {
			GlobalBase.instance.CameraGoToSheep = transform;
			GlobalBase.instance.CameraGoToSheepStartPos = transform.position;
		}
	}

	void Start () {
		Speed = SPEED;
		StartCharacter ();
		AddReactionUnit = new UnitTag[]{UnitTag.ArrowPlayer, UnitTag.ArrowRotate, UnitTag.ArrowTo1, UnitTag.ArrowTo2, UnitTag.ArrowTo4, UnitTag.TeleportOne, UnitTag.TeleportExitLevel,
			UnitTag.TransformButSheep, UnitTag.ChickPoint, UnitTag.FastMove, UnitTag.Blaster, UnitTag.ExitFromUFO};
	}

	void FixedUpdate () {
		if (activateMove) {
			Go ();
			if (fastTime > 0) {
				fastTime -= Time.deltaTime;
				if (fastTime <= 0) { Speed = SPEED; }
			}
		}
	}

	// true: sits where it is; false: walks on
	public bool Sit {set {
			Stop = value;
		}
	}

	public void FastMove (float seconds, float speed) {
		fastTime = seconds;
		Speed = speed;
	}

	protected override void RemoveCharacterIn () {
		GlobalBase g = GlobalBase.instance;
		if (g.sheepInFinish) {
			g.sheepInFinish = false; // counted by the exit
			return;
		}
		g.SheepCountRemove++;
		if (g.SheepCountFinishh + g.SheepCountRemove == g.SheepsCount) {
			if (g.SheepCountFinishh > 0) { PanelsController.linkGo.ShowPanelLevelCompleted (); }
			else { PanelsController.linkGo.ShowPanelSheepsOver (); }
		}
	}
}
