/*
 * Bosses, help and the camera, each on a small board of its own built with the host's level setup (a MapBlock shown
 * from the start, Floor tiles, a sheep on 0,2 walking left, +x), played by the host's commands.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

public class BossTests
{
	// A fresh game on a width x depth board with the sheep and what `build` puts on the MapBlock; returns the camera's MotionBlur.
	static MotionBlur Load(int width, int depth, Action<Transform> build)
	{
		TestHost.Fresh();
		Player.RegisterScene("Board", () => { Transform m = LevelScenes.Board(width, depth); LevelScenes.Walker<CharacterSheep>(m, "Sheep", 0, 2, 270, "Sheep"); build(m); });
		Player.LoadScene("Board");
		return Camera.main.GetComponent<MotionBlur>();
	}

	// Whether `shown` (what show printed) has this line.
	static bool Seen(string shown, string line) { return ("\n" + shown).Contains("\n" + line + "\n"); }

	// A boss (tag Boss) on x,z beyond the board, facing the board (-z).
	static T Boss<T>(string name, int x, int z) where T : CharacterBoss { return LevelScenes.Unit<T>(null, name, x, z, 180, "Boss"); }

	[Fact]
	public void Boss1WaitsForTheSheepAtItsPointThenHowlsFollowsKillsItAndBreaksFencesAndDecorationsNearIt()
	{
		CharacterBoss1 b = null;
		MotionBlur blur = Load(7, 5, m =>
		{
			LevelScenes.Unit<Fence>(m, "FenceNear", 5, 4, 180);
			LevelScenes.Unit<Fence>(m, "FenceFar", 0, 0);
			LevelScenes.Unit<Decoration>(m, "Tree", 3, 4);
			LevelScenes.Unit<Blaster>(m, "Blaster", 5, 3);
			b = Boss<CharacterBoss1>("Boss1", 6, 7);
			b.boss = LevelScenes.Unit<Animation>(b.transform, "Body", 0, 0).transform;
			b.lights = new Light[4];
			for (int i = 0; i < 4; i++) b.lights[i] = LevelScenes.Unit<Light>(b.transform, "Lamp", 0, 0);
			b.pointActivator = new GameObject("Activator").transform;
			b.pointActivator.position = new Vector3(2, 0, 2);
		});
		string shown = TestHost.Do("wait 1", "show");
		Assert.True(Seen(shown, "Sheep at 1,2") && Seen(shown, "FenceNear") && Seen(shown, "Tree"));
		Assert.Equal(new Vector3(6, 0, 7), b.transform.position);
		Assert.False(blur.enabled);

		shown = TestHost.Do("wait 1", "show");
		Assert.True(Seen(shown, "sound clipHowl") && blur.enabled && blur.blurAmount > 0.2f);
		Assert.False(Seen(shown, "FenceNear") || Seen(shown, "Tree"));
		Assert.True(Seen(shown, "TeleportIn(Clone)") && Seen(shown, "FenceFar"));
		Assert.Single(b.lights, l => l.enabled);
		Assert.True(b.transform.position.z < 7);

		TestHost.Do("wait 1.5");
		Assert.False(blur.enabled);
		shown = TestHost.Do("wait 1", "show");
		Assert.True(Seen(shown, "Blaster") && Seen(shown, "Floor 4 4")); // it breaks only fences and decorations
		Assert.DoesNotContain("Sheep at", shown);
		Assert.True(Seen(shown, "sound clipsSheepCry[0]") || Seen(shown, "sound clipsSheepCry[1]"));
		Assert.True(Seen(TestHost.Do("wait 1", "show"), "PanelSheepsOver(Clone)"));
	}

	[Fact]
	public void Boss2HowlsFollowsTheSheepEatsTheArrowsNearItAndKillsTheSheep()
	{
		CharacterBoss2 b = null;
		MotionBlur blur = Load(7, 5, m => b = Boss<CharacterBoss2>("Boss2", 6, 8));
		string shown = TestHost.Do("drag 6 4 6 3", "drag 0 0 1 0", "show");
		Assert.True(Seen(shown, "sound clipHowl") && Seen(shown, "Arrows 3") && blur.enabled);

		shown = TestHost.Do("wait 1.5", "show");
		Assert.True(Seen(shown, "Arrows 4") && Seen(shown, "ArrowClickDel(Clone)"));
		Assert.Null(Map.instance.Data(6, 4));
		Assert.NotNull(Map.instance.Data(0, 0));
		Assert.False(blur.enabled);

		shown = TestHost.Do("wait 3", "show");
		Assert.DoesNotContain("Sheep at", shown);
		Assert.True(Seen(shown, "FXParticleSheepDead(Clone)") && Seen(shown, "Arrows 4"));
		Assert.True(b.transform.position.x < 5); // it turned toward the sheep
		Assert.True(Seen(TestHost.Do("wait 1", "show"), "PanelSheepsOver(Clone)"));
	}

	[Fact]
	public void Boss3BreaksAllNearItAndAfterItsBlasterHitsSinksSlowingTheGameAndTheExitDropsIn()
	{
		CharacterBoss3 b = null;
		MotionBlur blur = Load(14, 8, m =>
		{
			LevelScenes.Unit<Blaster>(m, "Blaster", 1, 2).gameObject.AddComponent<Animation>();
			LevelScenes.Unit<Blaster>(m, "Blaster", 2, 2).gameObject.AddComponent<Animation>();
			LevelScenes.Unit<Fence>(m, "Fence", 3, 7, 180);
			b = Boss<CharacterBoss3>("Boss3", 3, 14);
			b.boss = LevelScenes.Unit<Animation>(b.transform, "Body", 0, 0).transform;
			b.shotBlasterToDesroy = 2;
			LevelScenes.Exit(13, 0).transform.parent.GetComponent<FinishPointsBase>().hideTeleportOnStart = true;
		});
		string shown = TestHost.Do("wait 0.5", "show");
		Assert.True(Seen(shown, "sound clipHowl") && blur.enabled && b.boss.animation.isPlaying);
		Assert.False(Seen(shown, "Exit"));

		// the first blaster's shot has hit: the boss howls and walks on; near it the floor and the fence are broken
		shown = TestHost.Do("wait 3.5", "show");
		Assert.True(Seen(shown, "sound clipBossBlasterHowl") && Seen(shown, "LaserExplore(Clone)") && blur.enabled);
		Assert.False(Seen(shown, "Fence") || Seen(shown, "Floor 3 7"));
		Assert.True(Seen(shown, "Floor 3 6") && Seen(shown, "Floor 0 7"));
		Assert.Equal(0f, b.transform.position.y);
		Assert.Equal(1f, Time.timeScale);

		// the second hit: it sinks in slow motion
		shown = TestHost.Do("wait 0.5", "show");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(b.transform.position.y < 0 && Seen(shown, "FxExplorerBoss(Clone)"));
		Assert.True(Seen(shown, "Floor 3 6"));

		// sunk past -5: the game runs at full speed again and the exit drops in
		shown = TestHost.Do("wait 3", "show");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Seen(shown, "sound clipFinishShow") && Seen(shown, "ExitShowing(Clone)"));
		Assert.False(Seen(shown, "Exit"));
		shown = TestHost.Do("wait 2.5", "show");
		Assert.True(Seen(shown, "Exit") && Seen(shown, "sound clipFinishExp"));
		Assert.True(Map.instance.Data(13, 0) is TeleportExitLevel);
	}

	[Fact]
	public void HintsShowOneAfterAnotherEachEndingWhenItsArrowIsLaidGoneOrItsSheepArrives()
	{
		Action<Transform> hints = m =>
		{
			HelpElement[] h = new HelpElement[3];
			for (int i = 0; i < 3; i++) { h[i] = LevelScenes.Unit<HelpElement>(null, "Hint" + i, 3, 2); h[i].arrow = h[i].transform; }
			h[0].endArrowOn = MoveTo.left;
			h[0].showHelpPanel = h[0].hideHelpPanel = LevelScenes.Unit<HelpPanel>(null, "HelpText0", 0, 0);
			h[1].endNoArrowIn = true;
			h[1].showHelpPanel = h[1].hideHelpPanel = LevelScenes.Unit<HelpPanel>(null, "HelpText1", 0, 0);
			h[2].endSheepIn = new Vector3(5, 0, 2);
			new GameObject("Help").AddComponent<HelpController>().helpElements = h;
		};
		Load(7, 5, hints);
		string shown = TestHost.Do("wait 0.5", "show");
		Assert.True(Seen(shown, "Hint0") && Seen(shown, "HelpText0"));
		Assert.False(Seen(shown, "Hint1") || Seen(shown, "Hint2") || Seen(shown, "HelpText1"));

		shown = TestHost.Do("drag 3 2 4 2", "wait 1.5", "show");
		Assert.True(Seen(shown, "Hint1") && Seen(shown, "HelpText1"));
		Assert.False(Seen(shown, "Hint0") || Seen(shown, "HelpText0") || Seen(shown, "Hint2"));

		shown = TestHost.Do("cell 3 2", "wait 1.5", "show");
		Assert.True(Seen(shown, "Hint2") && Seen(shown, "Sheep at 4,2"));
		Assert.False(Seen(shown, "Hint1") || Seen(shown, "HelpText1"));

		shown = TestHost.Do("wait 3", "show");
		Assert.False(shown.Contains("Hint") || shown.Contains("HelpText"));

		// answered while it still fades in, a hint fades out to nothing and hides, with its panel
		Load(7, 5, hints);
		shown = TestHost.Do("wait 0.3", "drag 3 2 4 2", "wait 1.5", "show");
		Assert.True(Seen(shown, "Hint1"));
		Assert.False(Seen(shown, "Hint0") || Seen(shown, "HelpText0"));
	}

	// How far the camera leans sideways (its z-rotation), in degrees.
	static float Tilt(Transform cam) { return Math.Min(cam.eulerAngles.z, 360 - cam.eulerAngles.z); }

	[Fact]
	public void CameraZoomMoveAndShakingSettleBackByThemselves()
	{
		Load(7, 5, m =>
		{
			TeleportExitLevel exit = LevelScenes.Exit(6, 0);
			GameObject points = new GameObject("0");
			points.transform.parent = exit.transform.parent;
			FinishPoints f = points.AddComponent<FinishPoints>();
			LevelScenes.Unit<Light>(points.transform, "Point", 1, 2);
			f.zoomCameraTo = 4;
			f.cameraMoveToX = 2;
			f.cameraMoveToZ = -2;
			f.shoeExitTeleort = true;
		});
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		TestHost.Do("wait 1.5");
		Assert.NotEqual(start, cam.position);
		Assert.True(Tilt(cam) > 0.01f);

		TestHost.Do("wait 4");
		Vector3 settled = cam.position;
		Assert.True(Vector3.Distance(start, settled) > 2);
		Assert.True(Tilt(cam) < 0.001f);
		TestHost.Do("wait 1");
		Assert.Equal(settled, cam.position);
	}
}
