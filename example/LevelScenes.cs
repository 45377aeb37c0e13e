/*
 * Builds the level side of the game as its scene files would hold it: level_1..level_61 (one small board for every
 * number, since the level files are not in the source), FinishGameLevel, FinishGame, and the prefabs that the level
 * scripts instantiate (ControllerObjectLoad's fields). Board and Unit let a test build a board of its own.
 * Cell x,z lies at (x, 0, z); the camera looks down on the board from +z, so screen up is -z (up) and screen
 * right is -x (right).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class LevelScenes
	{
		// The templates, keyed by the ControllerObjectLoad field that holds each (case aside).
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static GameObject fxShowing, fxContact;

		public static void Register()
		{
			foreach (string n in new string[] { "Plasma2", "ArrowClick", "ArrowClickDel", "LaserExplore", "LaserFire", "MineExp", "TeleportIn", "FxExplorerBoss", "FXParticleSheepDead" })
				prefabs[n] = Fx(n);
			foreach (string n in new string[] { "Plasma1", "Laser", "FxBlaster" }) prefabs[n] = Player.Template(() => Build.Visual(n));
			prefabs["CharacterShadow"] = Player.Template(() => Build.Visual("CharacterShadow", null, new Vector3(0, 0.01f, 0)));
			prefabs["ArrowLight"] = Player.Template(() => { GameObject go = Build.Visual("ArrowLight"); go.AddComponent<ArrowPlayer>(); return go; });
			prefabs["Nomber3D"] = Player.Template(() =>
			{
				GameObject go = Build.Obj("Nomber3D");
				Build.Add<Nomber3D>(go, n => n.numberPos = Build.Obj("Digit", go.transform).transform);
				return go;
			});
			fxShowing = Player.Template(() => Build.Visual("ExitShowing"));
			fxContact = Fx("ExitContact");

			for (int i = 1; i <= 61; i++) Player.RegisterScene("level_" + i, Level);
			Player.RegisterScene("FinishGameLevel", FinishGameLevel);
			Player.RegisterScene("FinishGame", FinishGame);
		}

		#region Scenes
		// Level N: a 7x5 board. The sheep starts on 0,2 walking left (+x) and drops off past 6,2 unless an arrow on 6,2
		// turns it up (-z) to the exit on 6,0 (`drag 6 2 6 0`). The enemy patrols row z 4 between the ArrowTo4 on 0,4 and 4,4.
		static void Level()
		{
			Transform b = Board(7, 5);
			Walker<CharacterSheep>(b, "Sheep", 0, 2, 270, "Sheep");
			Walker<CharacterEnemy1>(b, "Enemy", 1, 4, 270, "Enemy");
			Unit<ArrowTo4>(b, "ArrowTo4", 0, 4);
			Unit<ArrowTo4>(b, "ArrowTo4", 4, 4);
			Exit(6, 0);
		}

		// The last board: two sheep walk left along row z 0 onto the UFO's ramp (5,0 and 6,0) and stop there; then FinishGame loads.
		static void FinishGameLevel()
		{
			Transform b = Board(5, 1, l => { l.hideGUI = l.timeInfinitely = l.arrowInfinitely = l.blockAddArrow = true; l.musicPlayLevel = MusicList.EndGame; });
			Walker<CharacterSheep>(b, "Sheep", 1, 0, 270, "Sheep");
			Walker<CharacterSheep>(b, "Sheep", 0, 0, 270, "Sheep");
			Build.Add<ExitFromUFO>(Build.Obj("ExitFromUFO"), e => e.floors = new Transform[] { Build.Visual("Ramp", e.transform, new Vector3(5, 0, 0)).transform, Build.Visual("Ramp", e.transform, new Vector3(6, 0, 0)).transform });
		}

		// The end: a sheep falls past the first background; then the second shows and the button back to the menu opens.
		static void FinishGame()
		{
			Build.Common();
			Transform t = Build.Obj("FinishGame", null, new Vector3(0, 0, 8)).transform;
			Build.Add<FinishGame>(t.gameObject, f =>
			{
				f.button = Build.Button<PanelButton>("BackToMenu", t, 0, new Vector3(0, -0.4f, 0));
				f.button.blocked = true;
				f.button.blockedEffect = PanelButton.EffectBlocked.Hide;
				f.fone1 = Build.Visual("Background1", t, new Vector3(0, 0, 1)).transform;
				f.fone2 = Build.Visual("Background2", t, new Vector3(0, 0, 1)).transform;
				f.fone2.renderer.enabled = false;
			});
			GameObject sheep = Build.Obj("Sheep", t, new Vector3(0, 3, 0));
			sheep.AddComponent<Rigidbody>();
			Build.Add<EndMultSheep>(sheep, e => e.body = Build.Visual("SheepBody", sheep.transform).transform);
		}
		#endregion

		#region Board
		// A level scene without units: what every scene holds (Build.Common), the camera over the board (far enough
		// that the HUD and the panels in front of it lie beyond the board, where the mouse's ray meets them), the level
		// controllers with their HUD (its buttons at the top of the screen), a background, and a MapBlock shown from
		// the start with Floor tiles on cells 0..width-1 x 0..depth-1.
		// `set` sets the ControllerLevel fields (hideGUI hides the score too). Returns the MapBlock, the parent for units.
		public static Transform Board(int width, int depth, Action<ControllerLevel> set = null)
		{
			GameObject cam = Build.Common();
			Transform c = cam.transform;
			c.position = new Vector3((width - 1) / 2f, 12, (depth - 1) / 2f + 7.5f);
			c.eulerAngles = new Vector3(58, 180, 0);
			cam.AddComponent<ControllerCamera>();
			cam.AddComponent<MotionBlur>().enabled = false;
			ControllerObjectLoad load = cam.GetComponent<ControllerObjectLoad>();
			foreach (KeyValuePair<string, GameObject> p in prefabs)
				typeof(ControllerObjectLoad).GetField(p.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).SetValue(load, p.Value);

			GameObject lv = Build.Obj("Level");
			ControllerLevel level = Build.Add(lv, set);
			lv.AddComponent<ControllerMouse>();
			lv.AddComponent<MyCollision>();
			Build.Add<ControllerArrows>(lv, a =>
			{
				a.my3DGuiNumberArrow = Build.Number("Arrows", c, 1, new Vector3(-1, 1.2f, 3));
				a.my3DGuiNumberArrow.gameObject.AddComponent<MeshRenderer>().material = Build.Mat("Arrows");
			});
			Build.Number("Time", c, 3, new Vector3(0, 1.2f, 3)).gameObject.AddComponent<ControllerTime>();
			Build.Add<ControllerScores>(lv, s => { s.guiScore = Build.Line("Score", c, new Vector3(-1.6f, 1.2f, 3)); s.guiScoreHit = Build.Line("ScoreHit", c, new Vector3(-1.6f, 1, 3)); s.hide = level.hideGUI; });
			Build.Add<PanelsController>(lv, p =>
			{
				p.ButtonPauseInGame = Build.Button<PanelButton>("Pause", c, 0, new Vector3(1.6f, 1.2f, 3));
				p.ButtonResetInGame = Build.Button<PanelButton>("Restart", c, 0, new Vector3(1.2f, 1.2f, 3));
				p.nomberLevel = Build.Number("LevelNumber", c, 3, new Vector3(0, 0, 3));
			});
			Build.Add<PanelBlackBack>(Build.Visual("BlackBack", c, new Vector3(0, 0, 2)));
			Build.Add<Backgraund>(Build.Visual("Background", null, new Vector3((width - 1) / 2f, -5, (depth - 1) / 2f)));

			Transform block = Build.Add<MapBlock>(Build.Obj("MapBlock"), m => m.show = true).transform;
			for (int x = 0; x < width; x++)
				for (int z = 0; z < depth; z++) Unit<Floor>(block, "Floor " + x + " " + z, x, z);
			return block;
		}

		// A visible object `name` with the script T on cell x,z under `parent`, turned by rotY (0/90/180/270: up/right/down/left).
		public static T Unit<T>(Transform parent, string name, int x, int z, float rotY = 0, string tag = "Untagged") where T : Component
		{
			GameObject go = Build.Visual(name, parent, new Vector3(x, 0, z));
			go.transform.eulerAngles = new Vector3(0, rotY, 0);
			go.tag = tag;
			return go.AddComponent<T>();
		}

		// A character walking the board (Unit with its Animation), tagged "Sheep" or "Enemy".
		public static T Walker<T>(Transform parent, string name, int x, int z, float rotY, string tag) where T : Moving
		{
			T t = Unit<T>(parent, name, x, z, rotY, tag);
			t.gameObject.AddComponent<Animation>();
			return t;
		}

		// The exit teleport on cell x,z (TeleportExitLevel under FinishPointsBase, shown from the start).
		public static TeleportExitLevel Exit(int x, int z)
		{
			GameObject go = Build.Obj("FinishPointsBase");
			TeleportExitLevel t = Unit<TeleportExitLevel>(go.transform, "Exit", x, z);
			t.FXShowing = fxShowing;
			t.FXContact = fxContact;
			t.gameObject.AddComponent<Light>();
			Build.Add<FinishPointsBase>(go, f => f.teleport = t);
			return t;
		}
		#endregion

		// An effect that destroys itself after a second (ParticleDestroy).
		static GameObject Fx(string name)
		{
			return Player.Template(() => { GameObject go = Build.Visual(name); Build.Add<ParticleDestroy>(go, p => p.timeDestroy = 1); return go; });
		}
	}
}
