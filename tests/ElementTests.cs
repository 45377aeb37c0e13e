/*
 * The level elements, each on a small board of its own built with the host's level setup (a MapBlock shown from the
 * start, Floor tiles) with sheep or enemies walking into it, played by the host's commands. Cell x,z; a y-rotation of
 * 0/90/180/270 faces up (-z), right (-x), down (+z), left (+x).
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ElementTests
{
	// A fresh game on a width x depth board with what `units` puts on its MapBlock, loaded as level 1.
	static void Load(int width, int depth, Action<Transform> units)
	{
		TestHost.Fresh();
		Player.RegisterScene("level_1", () => units(LevelScenes.Board(width, depth)));
		Player.LoadScene("level_1");
	}

	static bool Seen(string shown, string line) { return ("\n" + shown).Contains("\n" + line + "\n"); }

	static int Count(string shown, string line) { return shown.Split('\n').Count(l => l == line); }

	// A sheep (CharacterSheep) or an enemy walking from x,z.
	static T Walk<T>(Transform m, string name, int x, int z, float rotY) where T : Character { return LevelScenes.Walker<T>(m, name, x, z, rotY, typeof(T) == typeof(CharacterSheep) ? "Sheep" : "Enemy"); }

	// 7x5: ArrowTo1 on 2,0 sends the sheep of row 0 down (+z); ArrowTo2 (x axis) on 3,2 sends the sheep of row 2 back;
	// on row 4 the sheep crosses an ArrowTo2 along z on 2,4 and turns back at the ArrowTo4 on 4,4.
	static void Arrows(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep0", 0, 0, 270);
		Walk<CharacterSheep>(m, "Sheep2", 0, 2, 270);
		Walk<CharacterSheep>(m, "Sheep4", 0, 4, 270);
		LevelScenes.Unit<ArrowTo1>(m, "ArrowTo1", 2, 0, 180);
		LevelScenes.Unit<ArrowTo2>(m, "ArrowTo2", 3, 2, 90);
		LevelScenes.Unit<ArrowTo2>(m, "ArrowTo2z", 2, 4, 0);
		LevelScenes.Unit<ArrowTo4>(m, "ArrowTo4", 4, 4);
	}

	[Fact]
	public void ArrowTo1SteersToItsFacingArrowTo2SendsBackAlongItsAxisArrowTo4Reverses()
	{
		Load(7, 5, Arrows);
		string shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "Sheep0 at 2,1") && Seen(shown, "Sheep2 at 3,2") && Seen(shown, "Sheep4 at 3,4"));
		shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "Sheep0 at 2,3") && Seen(shown, "Sheep2 at 1,2") && Seen(shown, "Sheep4 at 3,4"));
		// the ArrowTo2 along z sends back the sheep coming down on it, not the one crossing it
		shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "Sheep0 at 2,2") && Seen(shown, "Sheep4 at 0,4"));
		Assert.DoesNotContain("Sheep2", shown);
	}

	// 7x5: an ArrowRotate on 4,2 (up first); an enemy from 4,1 walking down (+z) meets it at about 1.5 s, the sheep from 0,2 at about 4 s.
	static void Rotate(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 2, 270);
		Walk<CharacterEnemy1>(m, "Enemy", 4, 1, 180);
		LevelScenes.Unit<ArrowRotate>(m, "ArrowRotate", 4, 2);
	}

	[Fact]
	public void ArrowRotateTurnsEveryThreeSecondsAndSteersWhoeverArrives()
	{
		Load(7, 5, Rotate);
		ArrowRotate r = TestHost.Find("ArrowRotate").GetComponent<ArrowRotate>();
		Assert.True(Seen(TestHost.Do("wait 3", "show"), "Enemy at 4,1"));
		string shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "Sheep at 3,2") && r.arrowTo == MoveTo.right);
		Assert.Equal(90, r.transform.eulerAngles.y, 0);
		TestHost.Do("wait 1.5");
		Assert.Equal(MoveTo.down, r.arrowTo);
	}

	// 2x7: a FastMove on 1,0 facing down (+z), 1 s at 3 cells a second; the sheep from 0,0 walking left (+x).
	static void Fast(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 0, 270);
		LevelScenes.Unit<FastMove>(m, "FastMove", 1, 0, 180);
	}

	[Fact]
	public void FastMoveSteersTheSheepAndSpeedsItUpForItsSeconds()
	{
		Load(2, 7, Fast);
		Assert.True(Seen(TestHost.Do("wait 2.1", "show"), "Sheep at 1,3"));
		Assert.True(Seen(TestHost.Do("wait 1", "show"), "Sheep at 1,4"));
	}

	// 6x1: a FloorFall (1 s) instead of the floor on 3,0; the sheep from 1,0 and the lamb a cell behind it walk left (+x).
	static void Fall(Transform m)
	{
		foreach (Transform t in m) if (t.name == "Floor 3 0") UnityEngine.Object.Destroy(t.gameObject);
		LevelScenes.Unit<FloorFall>(m, "FloorFall", 3, 0);
		Walk<CharacterSheep>(m, "Sheep", 1, 0, 270);
		Walk<CharacterSheep>(m, "Lamb", 0, 0, 270);
	}

	[Fact]
	public void FloorFallGivesWayASecondAfterTheSheepStepsOnItUnderTheLambBehind()
	{
		Load(6, 1, Fall);
		string shown = TestHost.Do("wait 2.5", "show");
		Assert.True(Seen(shown, "FloorFall") && Seen(shown, "Sheep at 3,0") && Seen(shown, "Lamb at 2,0"));
		Assert.True(MapFloor.FloorIs(3, 0));
		shown = TestHost.Do("wait 0.4", "show");
		Assert.True(Seen(shown, "sound clipFloorFall") && Seen(shown, "sound clipFall") && Seen(shown, "Sheep at 4,0") && Seen(shown, "Lamb at 3,0"));
		Assert.False(MapFloor.FloorIs(3, 0));
		shown = TestHost.Do("wait 1.3", "show");
		Assert.DoesNotContain("FloorFall", shown);
		Assert.DoesNotContain("Lamb", shown);
		Assert.True(Seen(shown, "Sheep at 5,0"));
	}

	// 7x5: a fence on 3,2 closing its right side (toward 2,2); an ArrowTo1 on 2,2 pointing into it (left, +x) for the
	// sheep from 2,4 walking up (-z); a rock on 4,4.
	static void Block(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 2, 4, 0);
		LevelScenes.Unit<Fence>(m, "Fence", 3, 2, 90);
		LevelScenes.Unit<ArrowTo1>(m, "ArrowTo1", 2, 2, 270);
		LevelScenes.Unit<Decoration>(m, "Rock", 4, 4);
	}

	[Fact]
	public void FenceClosesItsSideFromBothCellsAndDecorationItsCellSoNoArrowTurnsThroughOrLiesThere()
	{
		Load(7, 5, Block);
		string shown = TestHost.Do("wait 0.5", "drag 4 4 4 3", "wait 2.5", "show");
		Assert.True(Seen(shown, "Sheep at 2,1") && Seen(shown, "Fence") && Seen(shown, "Rock") && Seen(shown, "Arrows 5"));
		Assert.True(MapFence.FenceIs(3, 2, MoveTo.right) && MapFence.FenceIs(2, 2, MoveTo.left));
		Assert.True(MapFence.FenceIs(4, 4, MoveTo.up) && MapFence.FenceIs(4, 3, MoveTo.down) && MapFence.FenceIs(5, 4, MoveTo.right));
		Assert.IsType<Decoration>(Map.instance.Data(4, 4));
	}

	// 7x5: a FenceOpen closing 3,2 until the level's fence time (5 s) runs out, its seconds on its digits; an ArrowTo4
	// on 2,0 sends the sheep from 0,2, turned up (-z) at the closed cell, back down to 2,2.
	static void Gate(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 2, 270);
		LevelScenes.Unit<ArrowTo4>(m, "ArrowTo4", 2, 0);
		FenceOpen f = LevelScenes.Unit<FenceOpen>(null, "FenceOpen", 3, 2);
		f.gameObject.AddComponent<Animation>();
		f.number = new GameObject("FenceTime").AddComponent<My3DGuiLineNumbers>();
		f.number.numberPos = new GameObject("Digit").transform;
		f.number.numberPos.parent = f.number.transform;
	}

	[Fact]
	public void FenceOpenCountsDownOnItsDigitsThenOpensAndNoMoreArrowsCanBeLaid()
	{
		Load(7, 5, Gate);
		Assert.True(Seen(TestHost.Do("wait 0.1", "show"), "FenceTime 5"));
		// an arrow on 2,2 to the left (+x): the sheep turns there while the cell is closed
		string shown = TestHost.Do("wait 0.5", "drag 2 2 3 2", "wait 2.5", "show");
		Assert.True(Seen(shown, "FenceTime 2") && Seen(shown, "Sheep at 2,1") && Seen(shown, "Arrows 4"));
		shown = TestHost.Do("wait 1.5", "show");
		Assert.True(Seen(shown, "sound clipFenceOpen") && TestHost.Find("FenceOpen").animation.isPlaying);
		Assert.DoesNotContain("FenceTime", shown);
		Assert.False(MapFence.FenceIs(2, 2, MoveTo.left));
		// back on the arrow the sheep walks through; a new arrow is not laid
		shown = TestHost.Do("drag 5 2 5 1", "wait 3.5", "show");
		Assert.True(Seen(shown, "Sheep at 4,2") && Seen(shown, "Arrows 4"));
		Assert.Null(Map.instance.Data(5, 2));
	}

	// 7x5: a TeleportOne on 4,2 to 1,4; the sheep from 2,2 and the lamb from 0,2 walk left (+x).
	static void Teleport(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 2, 2, 270);
		Walk<CharacterSheep>(m, "Lamb", 0, 2, 270);
		TeleportOne t = new GameObject("TeleportOne").AddComponent<TeleportOne>();
		t.transform.parent = m;
		t.teleportGo = LevelScenes.Unit<ParticleRenderer>(t.transform, "Teleport", 4, 2).gameObject;
		t.pointTo = new GameObject("To");
		t.pointTo.transform.position = new Vector3(1, 0, 4);
	}

	[Fact]
	public void TeleportOneTakesTheFirstCharacterToItsPointAndIsGone()
	{
		Load(7, 5, Teleport);
		Assert.True(Seen(TestHost.Do("wait 1", "show"), "Teleport"));
		string shown = TestHost.Do("wait 1.2", "show");
		Assert.True(Seen(shown, "sound clipTeleportIn") && Seen(shown, "Lamb at 2,2"));
		Assert.DoesNotContain("Sheep", shown);
		shown = TestHost.Do("wait 0.5", "show");
		Assert.True(Seen(shown, "sound clipTeleportExit") && Seen(shown, "Sheep at 1,4"));
		Assert.DoesNotContain("Teleport\n", shown);
		shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "Sheep at 3,4") && Seen(shown, "Lamb at 5,2"));
	}

	// 7x5: buttons on 2,2 and 4,0 for the sheep from 0,2 and the lamb from 0,0; they show a hidden block of floor on
	// x 7 with the ram on 7,4 facing up (-z).
	static void Buttons(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 2, 270);
		Walk<CharacterSheep>(m, "Lamb", 0, 0, 270);
		GameObject fx = Player.Template(() => new GameObject("ButtonFx").AddComponent<ParticleRenderer>().gameObject);
		TransformButSheep a = LevelScenes.Unit<TransformButSheep>(m, "ButtonA", 2, 2), b = LevelScenes.Unit<TransformButSheep>(m, "ButtonB", 4, 0);
		a.particleFx = b.particleFx = fx;
		MapBlock h = new GameObject("Hidden").AddComponent<MapBlock>();
		h.ShowTransformButDown = new TransformButSheep[] { a, b };
		for (int z = 0; z < 5; z++) LevelScenes.Unit<Floor>(h.transform, "Floor 7 " + z, 7, z);
		Walk<CharacterSheep>(h.transform, "Ram", 7, 4, 0);
	}

	[Fact]
	public void SheepOnEveryButtonShowTheHiddenBlockGrowingAndStartItsCharacters()
	{
		Load(7, 5, Buttons);
		string shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "sound clipFloorSwitch") && Seen(shown, "Sheep at 2,2") && Seen(shown, "Lamb at 3,0"));
		Assert.Equal(2, Count(shown, "ButtonFx(Clone)"));
		Assert.DoesNotContain("Floor 7", shown);
		shown = TestHost.Do("wait 1.2", "show");
		Assert.True(Seen(shown, "sound clipShowLevelBlock") && Seen(shown, "Floor 7 0") && Seen(shown, "Ram at 7,4"));
		Assert.InRange(TestHost.Find("Floor 7 0").transform.localScale.z, 0.01f, 0.99f);
		Assert.DoesNotContain("ButtonFx", shown);
		shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "Sheep at 4,2") && Seen(shown, "Ram at 7,3"));
		Assert.True(MapFloor.FloorIs(7, 3));
	}

	// 7x5: checkpoint group 0 on 2,2 and 4,0 for the sheep from 0,2 and the lamb from 0,0, group 1 (20 s) on 4,2; the
	// exit on 6,2 comes after the last.
	static void Checkpoints(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 2, 270);
		Walk<CharacterSheep>(m, "Lamb", 0, 0, 270);
		TeleportExitLevel e = LevelScenes.Exit(6, 2);
		GameObject b = e.transform.parent.gameObject, fx = Player.Template(() => new GameObject("ChickFx").AddComponent<ParticleRenderer>().gameObject);
		b.GetComponent<FinishPointsBase>().hideTeleportOnStart = true;
		b.AddComponent<ChickPointBase>().teleport = e;
		GameObject point = Player.Template(() => { GameObject g = new GameObject("ChickPoint"); g.AddComponent<ChickPoint>().particleFxLoop = fx; return g; });
		ChickPointList[] l = new ChickPointList[2];
		for (int i = 0; i < 2; i++)
		{
			l[i] = new GameObject(i.ToString()).AddComponent<ChickPointList>();
			l[i].transform.parent = b.transform;
			l[i].chickPoint = point;
		}
		l[1].timeSecondsToEnd = 20;
		LevelScenes.Unit<Light>(l[0].transform, "Point", 2, 2);
		LevelScenes.Unit<Light>(l[0].transform, "Point", 4, 0);
		LevelScenes.Unit<Light>(l[1].transform, "Point", 4, 2);
	}

	[Fact]
	public void CheckpointGroupsCompleteWhenAllTheirPointsAreSatOnEachWithItsTimeThenTheExitDropsIn()
	{
		Load(7, 5, Checkpoints);
		string shown = TestHost.Do("wait 0.5", "drag 0 4 1 4", "wait 0.5", "show");
		Assert.True(Seen(shown, "Time 014") && Count(shown, "ChickFx(Clone)") == 2 && Seen(shown, "Arrows 4"));
		Assert.DoesNotContain("Exit", shown);
		// the sheep sits on its point; the group waits for the lamb
		shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "sound clipSwitchLight") && Seen(shown, "Sheep at 2,2") && Seen(shown, "Time 012"));
		shown = TestHost.Do("wait 1.2", "show");
		// done: the next group with its time, the laid arrows cleared
		Assert.True(Seen(shown, "Lamb at 4,0") && Seen(shown, "Time 020") && Count(shown, "ChickFx(Clone)") == 1 && Seen(shown, "Arrows 5"));
		// both sit three seconds while the clock stands, then walk on
		shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "Sheep at 2,2") && Seen(shown, "Time 020"));
		shown = TestHost.Do("wait 2", "show");
		Assert.True(Seen(shown, "sound clipFinishShow") && Seen(shown, "Sheep at 4,2") && Seen(shown, "Time 015") && Seen(shown, "ExitShowing(Clone)"));
		shown = TestHost.Do("wait 2.5", "show");
		Assert.True(Seen(shown, "Exit") && Map.instance.Data(6, 2) is TeleportExitLevel);
		Assert.True(Seen(TestHost.Do("wait 4", "show"), "PanelLevelCompleted(Clone)"));
	}

	// 7x5: the gate on 4,2 is closed; energy group 0 on 2,2 opens it, shows the hidden floor on 7,2 and 8,2, moves and
	// zooms the camera and brings the exit on 8,2; group 1 on 6,2 closes the gate. The sheep from 0,2 walks left (+x).
	static void Energy(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 0, 2, 270);
		FencePointOpen gate = LevelScenes.Unit<FencePointOpen>(m, "Gate", 4, 2);
		gate.gameObject.AddComponent<Animation>();
		MapBlock h = new GameObject("Hidden").AddComponent<MapBlock>();
		for (int x = 7; x < 9; x++) LevelScenes.Unit<Floor>(h.transform, "Floor " + x + " 2", x, 2);
		Transform b = LevelScenes.Exit(8, 2).transform.parent;
		FinishPoints[] f = new FinishPoints[2];
		for (int i = 0; i < 2; i++)
		{
			f[i] = new GameObject(i.ToString()).AddComponent<FinishPoints>();
			f[i].transform.parent = b;
			LevelScenes.Unit<Light>(f[i].transform, "Energy", 2 + 4 * i, 2);
		}
		f[0].fenceOpen = f[1].fenceClose = new FencePointOpen[] { gate };
		f[0].showMapBlock = h;
		f[0].zoomCameraTo = 3;
		f[0].cameraMoveToX = 1;
		f[0].shoeExitTeleort = true;
	}

	[Fact]
	public void EnergyGroupsOpenAndCloseGatesShowTheirBlockMoveTheCameraAndBringTheExit()
	{
		Load(7, 5, Energy);
		Vector3 cam = Camera.main.transform.position;
		Animation gate = TestHost.Find("Gate").animation;
		string shown = TestHost.Do("wait 1", "show");
		Assert.True(Count(shown, "Plasma1(Clone)") == 1 && MapFence.FenceIs(3, 2, MoveTo.left));
		Assert.DoesNotContain("Floor 7 2", shown);
		shown = TestHost.Do("wait 1", "show");
		Assert.True(Seen(shown, "sound clipEnergy") && Seen(shown, "Plasma2(Clone)") && Seen(shown, "Plasma1(Clone)") && Seen(shown, "ExitShowing(Clone)"));
		Assert.True(Seen(shown, "Floor 7 2") && gate.IsPlaying("open") && !MapFence.FenceIs(3, 2, MoveTo.left));
		Assert.NotEqual(cam, Camera.main.transform.position);
		Assert.Equal(new[] { 2, 1 }, new[] { GlobalBase.instance.EnergyPointsAmount, GlobalBase.instance.EnergyPointsAmountTake });
		shown = TestHost.Do("wait 4", "show");
		Assert.True(Seen(shown, "sound allEnergy") && Seen(shown, "Sheep at 6,2") && Seen(shown, "Exit"));
		Assert.True(gate.IsPlaying("close") && MapFence.FenceIs(3, 2, MoveTo.left));
		shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "PanelLevelCompleted(Clone)") && Seen(shown, "CompletedEnergy 100"));
	}

	// 7x5: a Blaster on 2,2 for the sheep from 1,2 and the lamb behind it; the near enemy patrols 1,4..3,4, the far one 4,0..6,0.
	static void Blast(Transform m)
	{
		Walk<CharacterSheep>(m, "Sheep", 1, 2, 270);
		Walk<CharacterSheep>(m, "Lamb", 0, 2, 270);
		LevelScenes.Unit<Blaster>(m, "Blaster", 2, 2).gameObject.AddComponent<Animation>();
		Walk<CharacterEnemy1>(m, "EnemyNear", 2, 4, 270);
		Walk<CharacterEnemy1>(m, "EnemyFar", 5, 0, 270);
		foreach (int x in new int[] { 1, 3 }) LevelScenes.Unit<ArrowTo4>(m, "ArrowTo4", x, 4);
		foreach (int x in new int[] { 4, 6 }) LevelScenes.Unit<ArrowTo4>(m, "ArrowTo4", x, 0);
	}

	[Fact]
	public void BlasterFiresOnceAndItsShotHomesOnTheNearestEnemyAndRemovesIt()
	{
		Load(7, 5, Blast);
		string shown = TestHost.Do("wait 1.2", "show");
		Assert.True(Seen(shown, "FxBlaster(Clone)") && TestHost.Find("Blaster").animation.IsPlaying("fire"));
		shown = TestHost.Do("wait 1", "show");
		Assert.True(Seen(shown, "sound clipLaserFire") && Seen(shown, "LaserExplore(Clone)") && Seen(shown, "EnemyFar at 5,0"));
		Assert.DoesNotContain("EnemyNear", shown);
		shown = TestHost.Do("wait 3", "show");
		Assert.True(Seen(shown, "Lamb at 5,2") && Seen(shown, "EnemyFar at 5,0"));
		Assert.DoesNotContain("FxBlaster", shown);
	}
}
