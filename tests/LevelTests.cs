/*
 * Playing a level from its first frame on, through the host's level board (level_N: the sheep walks from 0,2 to +x,
 * the exit is on 6,0, an enemy patrols row z 4 between two ArrowTo4) or a small board built here, by the player's
 * commands: arrows, the sheep, the enemies, the exit and the end panels, pause, score, music and the last level.
 */
using System;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with TestHost.Start, TestHost.Fresh or a helper that calls Fresh before loading
/// its scene. The assertions then search the text that TestHost.Do and TestHost.Show return for the
/// lines the host printed.
/// </summary>
public class LevelTests
{
	#region Helpers
	// A fresh game with `scene` built as a 7x5 board of the host's holding what `units` lays on it; a frame run.
	static void Board(string scene, Action<Transform> units, Action<ControllerLevel> set = null)
	{
		TestHost.Fresh();
		// The builder runs only when LoadScene loads `scene`. It builds the board first and passes
		// it `set`, which can adjust the level controller. Then `units` lays the sheep, enemies
		// and exit on the returned board Transform.
		Player.RegisterScene(scene, () => units(LevelScenes.Board(7, 5, set)));
		Player.LoadScene(scene);
		// One 0.02 s wait runs the first frame, so the board and its units exist before the test's
		// own commands.
		TestHost.Do("wait 0.02");
	}

	// A fresh game on the host's `level` (after `profile`), the sheep led to the exit; then `button` of the completed panel.
	static string Win(string level, string button, Action profile = null)
	{
		TestHost.Fresh();
		// `profile` runs after Fresh but before the level loads, so whatever it stores is already
		// in place when the level starts.
		if (profile != null) profile();
		Player.LoadScene(level);
		// The drag on the free cell 6,2 toward 6,0 lays an arrow that turns the sheep to the exit.
		// Twelve seconds cover the walk and the completed panel. The last three seconds let the
		// clicked button's scene load, so its "scene" line is in the returned text.
		return TestHost.Do("wait 0.02", "drag 6 2 6 0", "wait 12", "show", "click " + button, "wait 3");
	}

	/// <summary>
	/// Regex.Escape makes `part` match literally, so names with brackets or dots, such as
	/// Nomber3D(Clone), are counted as plain text. Matches don't overlap. A name inside a longer
	/// one still counts, for example Sheep inside SheepsOver.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	/// <summary>
	/// Reads the alpha of the _TintColor of the first Renderer found on the object or its children.
	/// If there is no renderer, the [0] index throws.
	/// </summary>
	static float Alpha(string name) { return TestHost.Find(name).GetComponentsInChildren<Renderer>()[0].material.GetColor("_TintColor").a; }

	/// <summary>
	/// The cast throws if the cell holds something other than an ArrowPlayer, and an empty cell
	/// gives a null reference. Call it only on a cell known to hold an arrow.
	/// </summary>
	static MoveTo Arrow(int x, int z) { return ((ArrowPlayer)Map.instance.Data(x, z)).ArrowTo; }

	// An energy group of the exit (FinishPoints named `group`) with one point on x,z.
	static FinishPoints Energy(Transform exit, string group, int x, int z)
	{
		GameObject g = new GameObject(group), point = new GameObject("Energy");
		// The group is placed beside the exit, under the exit's parent, rather than under the exit
		// itself.
		g.transform.parent = exit.parent;
		point.transform.parent = g.transform;
		// The y coordinate stays 0; x and z are the board cell.
		point.transform.position = new Vector3(x, 0, z);
		point.AddComponent<MeshRenderer>();
		// FinishPoints is added after the point is already a child of the group. The caller gets
		// the component back and can set fields on it, such as shoeExitTeleort.
		return g.AddComponent<FinishPoints>();
	}
	#endregion

	[Fact]
	public void ArrowsAreLaidOnFreeFloorUpToFiveTurnedByADragAndTakenBackByAClick()
	{
		TestHost.Start("level_1");
		// Of these three cells only one takes an arrow. The stock drops from 5 to 4 and exactly
		// one ArrowLight appears, so the other two clicks were refused.
		TestHost.Do("wait 0.02", "cell 3 0", "cell 8 2", "cell 0 4");
		string shown = TestHost.Show();
		Assert.Contains("Arrows 4", shown);
		Assert.Equal(1, Count(shown, "ArrowLight"));
		// Four more arrows use up the stock of five. The click on 2,3 then finds none left.
		TestHost.Do("cell 2 1", "cell 3 1", "cell 4 1", "cell 5 1", "show", "cell 2 3");
		shown = TestHost.Do("wait 0.3", "show");
		Assert.Contains("sound clipArrowEnd", shown);
		Assert.Contains("Arrows 0", shown);
		Assert.Equal(5, Count(shown, "ArrowLight"));
		// With the stock at 0, the Arrows counter is faded below half alpha.
		Assert.True(Alpha("Arrows") < 0.5f);
		// Dragging from an arrow turns it. From 3,0 toward 3,1 gives down, and from 2,1 toward 1,1
		// gives right, so in MoveTo a step to higher z reads as down and a step to lower x reads
		// as right.
		TestHost.Do("drag 3 0 3 1", "drag 2 1 1 1");
		Assert.Equal(MoveTo.down, Arrow(3, 0));
		Assert.Equal(MoveTo.right, Arrow(2, 1));
		// Clicking a laid arrow removes it, returns one to the stock (0 to 1) and empties its map
		// cell.
		shown = TestHost.Do("cell 3 0", "show");
		Assert.Contains("sound clipArrowDelete", shown);
		Assert.Contains("Arrows 1", shown);
		Assert.Null(Map.instance.Data(3, 0));
	}

	[Fact]
	public void SheepWalksCellByCellTurnsOnAnArrowAndFallsOffThenTheSheepOverPanelComes()
	{
		TestHost.Start("level_1");
		// The drag lays an arrow on 3,2 in the sheep's row, turned toward 3,1, so the sheep leaves
		// the row there.
		string shown = TestHost.Do("wait 0.02", "drag 3 2 3 1", "show");
		Assert.Contains("music LevelMusic1", shown);
		// Right after the start the level music is still quiet and the level number is invisible.
		// Both are faded up by the two-second check below.
		Assert.True(TestHost.Find("Music").audio.volume < 0.2f);
		Assert.Equal(0, Alpha("LevelNumber"));
		shown = TestHost.Do("wait 1", "show");
		// The sheep advances about one cell per second: 1,2 after one second and 2,2 after two.
		Assert.Contains("Sheep at 1,2", shown);
		Assert.Contains("Time 109", shown);
		shown = TestHost.Do("wait 1", "show");
		Assert.Contains("Sheep at 2,2", shown);
		Assert.Contains("music LevelMusic1 volume 1.00", shown);
		Assert.True(Alpha("LevelNumber") > 0.2f);
		// After the turn on 3,2 it heads toward lower z, past row 0, and reaches 3,-1 off the
		// board, where the fall sound plays.
		Assert.Contains("Sheep at 3,1", TestHost.Do("wait 2", "show"));
		shown = TestHost.Do("wait 1.6", "show");
		Assert.Contains("Sheep at 3,-1", shown);
		Assert.Contains("sound clipFall", shown);
		Assert.Equal(1, Count(shown, "CharacterShadow"));
		shown = TestHost.Do("wait 3", "show");
		// SheepsOver is cut out first, so the check fails only on a remaining sheep and not on the
		// panel's own names.
		Assert.DoesNotContain("Sheep", shown.Replace("SheepsOver", ""));
		Assert.DoesNotContain("LevelNumber", shown);
		Assert.Contains("PanelSheepsOver", shown);
		Assert.Contains("music GameOver", shown);
		Assert.Contains("SheepsOverRestart", shown);
		Assert.Contains("scene SelectLevel", TestHost.Do("click SheepsOverSelectLevel", "wait 2"));
	}

	[Fact]
	public void CameraAndBackgroundFollowTheSheepUntilTheEnemyItMeetsKillsIt()
	{
		// The sheep on 0,2 and the enemy on 4,2 are rotated 270 and 90 and walk at each other.
		// cameraMoveToSheep is set on the level controller before the units are laid.
		Board("level_3", b => { LevelScenes.Walker<CharacterSheep>(b, "Sheep", 0, 2, 270, "Sheep"); LevelScenes.Walker<CharacterEnemy1>(b, "Enemy", 4, 2, 90, "Enemy"); LevelScenes.Exit(6, 0); }, l => l.cameraMoveToSheep = true);
		// The camera position is taken after the first frame, so the later check measures how far
		// it followed the sheep.
		Vector3 camera = Camera.main.transform.position;
		TestHost.Do("wait 1.5");
		Assert.True(Camera.main.transform.position.x > camera.x + 0.3f);
		// The Background also moves from x 0 along with the sheep.
		Assert.True(TestHost.Find("Background").transform.position.x > 0.3f);
		string shown = TestHost.Do("wait 1", "show");
		Assert.Contains("sound clipEnemyAttack", shown);
		// The attack removes the sheep, and the over panel follows a second later.
		Assert.DoesNotContain("Sheep at", shown);
		Assert.Contains("PanelSheepsOver", TestHost.Do("wait 1", "show"));
	}

	[Fact]
	public void EnemyTurnsOnTheUnitsItMeetsAndFallsOffForItsScore()
	{
		TestHost.Start("level_1");
		TestHost.Do("wait 0.02", "drag 6 2 5 2", "wait 4");
		Assert.Contains("Enemy at 4,4", TestHost.Show());
		// The arrow laid on 2,4 in the enemy's patrol row points toward z 5, which is outside the
		// 7x5 board, so the enemy turns off the edge.
		Assert.Contains("Enemy at 3,4", TestHost.Do("wait 1.5", "drag 2 4 2 5", "show"));
		string shown = TestHost.Do("wait 2.5", "show");
		Assert.Contains("Enemy at 2,5", shown);
		// Each fall shows a floating number: 150 first and then 250. The score adds both, 150 +
		// 250 = 400.
		Assert.Contains("Nomber3D(Clone) 150", shown);
		float y = TestHost.Find("Nomber3D(Clone)").transform.position.y;
		TestHost.Do("wait 0.3");
		// The floating number rises over the next 0.3 s.
		Assert.True(TestHost.Find("Nomber3D(Clone)").transform.position.y > y);
		shown = TestHost.Do("wait 1", "show");
		Assert.Contains("Nomber3D(Clone) 250", shown);
		Assert.DoesNotContain("Enemy at", shown);
		Assert.Contains("Score 400", TestHost.Do("wait 2", "show"));
	}

	[Fact]
	public void SecondEnemyEatsTheArrowItStandsOnKeepsOffTheEdgeAndKillsTheSheep()
	{
		// The sheep starts on 6,0 and walks along row 0. The Enemy2 starts on 0,4 and walks down
		// column 0 toward the arrow laid on 0,2.
		Board("level_3", b => { LevelScenes.Walker<CharacterSheep>(b, "Sheep", 6, 0, 90, "Sheep"); LevelScenes.Walker<CharacterEnemy2>(b, "Enemy", 0, 4, 0, "Enemy"); LevelScenes.Exit(6, 4); });
		Assert.Contains("Arrows 4", TestHost.Do("drag 0 2 0 1", "show"));
		string shown = TestHost.Do("wait 2.3", "show");
		// Standing on the arrow, the enemy eats it, and the arrow goes back to the stock (4 to 5).
		Assert.Contains("Arrows 5", shown);
		Assert.DoesNotContain("ArrowLight", shown);
		shown = TestHost.Do("wait 3", "show");
		Assert.Contains("Enemy at 1,0", shown);
		Assert.Contains("sound clipEnemyAttack", shown);
		// With no clipEnemyFall, the enemy did not walk off the board at row 0. It stops at 1,0,
		// where it meets the sheep coming along row 0.
		Assert.DoesNotContain("clipEnemyFall", shown);
	}

	[Fact]
	public void SheepAtTheExitCompletesTheLevelWithThreeStarsStoredAndTheNextOpen()
	{
		TestHost.Start("level_1");
		string shown = TestHost.Do("wait 0.02", "drag 6 2 6 0", "wait 12", "show");
		// One sheep saved out of one is 100 percent, which gives all three stars shown below.
		Assert.Equal(1, GlobalBase.instance.SheepCountFinishh);
		Assert.DoesNotContain("Sheep at", shown);
		Assert.Contains("music Win", shown);
		foreach (string s in new[] { "Star1", "Star2", "Star3", "CompletedLevel 001", "CompletedSheep 100", "CompletedScore 5000", "CompletedBossStars 3", "CompletedBossCost 55", "CompletedSelectLevel", "CompletedRestart" })
			Assert.Contains(s, shown);
		// The three stars are stored for level 1 and added to the pack total and the player total.
		// Index 1 of pack 1's open flags is set, and Next then loads level_2.
		Assert.Equal(3, Profile.GetStarInLevel(1, 1));
		Assert.Equal(3, Profile.GetAmountStarsInPack(1, 1));
		Assert.Equal(3, Profile.StarsAmountPlayer);
		Assert.True(Profile.GetLevelOpenInPack(1)[1]);
		Assert.Contains("scene level_2", TestHost.Do("click CompletedNext", "wait 3"));
	}

	[Fact]
	public void RatingWeighsSheepSavedAndEnergyTakenAndKeepsABetterOne()
	{
		TestHost.Fresh();
		// Level 7 is stored with a 2-star rating, and the pack and player totals are 2. The one
		// star earned below must leave all three at 2.
		Profile.SetStarInPack(7, 2, 1);
		Profile.SetAmountStarsInPack(7, 2, 1);
		Profile.StarsAmountPlayer = 2;
		Player.RegisterScene("level_7", () =>
		{
			// There are two sheep, on rows 0 and 2, and one exit on 6,0. Energy group 0 sits on
			// 2,0 in the first sheep's path and has shoeExitTeleort set. Group 1 sits on 4,4, away
			// from both paths.
			Transform b = LevelScenes.Board(7, 5), exit = LevelScenes.Exit(6, 0).transform;
			LevelScenes.Walker<CharacterSheep>(b, "Sheep", 0, 0, 270, "Sheep");
			LevelScenes.Walker<CharacterSheep>(b, "Sheep", 0, 2, 270, "Sheep");
			Energy(exit, "0", 2, 0).shoeExitTeleort = true;
			Energy(exit, "1", 4, 4);
		});
		Player.LoadScene("level_7");
		string shown = TestHost.Do("wait 2.3", "show");
		// The whole line "Exit" is matched. It is absent before the first sheep reaches 2,0 and
		// its 1000-point number shows, and present after.
		Assert.DoesNotContain("\nExit\n", shown);
		Assert.Contains("Nomber3D(Clone) 1000", shown);
		shown = TestHost.Do("wait 2.5", "show");
		Assert.Contains("\nExit\n", shown);
		Assert.Contains("Score 1000", shown);
		shown = TestHost.Do("wait 8", "show");
		// One sheep saved of two (50) and one energy group taken of two (50) give one star. The
		// stored rating and totals keep the better 2.
		foreach (string s in new[] { "Star1", "CompletedSheep 50", "CompletedEnergy 50", "CompletedScore 6000", "CompletedBossStars 2" })
			Assert.Contains(s, shown);
		Assert.DoesNotContain("Star2", shown);
		Assert.Equal(2, Profile.GetStarInLevel(7, 1));
		Assert.Equal(2, Profile.GetAmountStarsInPack(7, 1));
		Assert.Equal(2, Profile.StarsAmountPlayer);
	}

	[Fact]
	public void CompletedPanelLeadsOnThroughAComicToTheLevelSelectOrBack()
	{
		// Next from level 4 leads to a comic scene instead of level_5.
		Assert.Contains("scene Commix_2", Win("level_4", "CompletedNext"));
		// Levels 1 to 19 are opened and 40 stars are stored. The three won here make 43, short of
		// the cost of 55, so Next goes to level select.
		string played = Win("level_19", "CompletedNext", () =>
		{
			for (int i = 1; i <= 19; i++) Profile.SetLevelOpenInPack(i, true, 1);
			Profile.SetAmountStarsInPack(19, 40, 1);
			Profile.StarsAmountPlayer = 40;
		});
		Assert.Contains("CompletedBossStars 43", played);
		Assert.Contains("CompletedBossCost 55", played);
		Assert.Contains("scene SelectLevel", played);
		Assert.Contains("scene level_5", Win("level_5", "CompletedRestart"));
		Assert.Contains("scene SelectLevel", Win("level_5", "CompletedSelectLevel"));
	}

	[Fact]
	public void TimeRunsOutWithBeepsAndTheTimeEndMusicAndTheReplayedLevelResumesItsTrack()
	{
		// The board has only an exit and a 17-second limit (0 minutes, 17 seconds).
		Board("level_2", b => LevelScenes.Exit(6, 0), l => { l.timeMinutesToEnd = 0; l.timeSecondsToEnd = 17; });
		string shown = TestHost.Do("wait 3.2", "show");
		// After about 3.2 s, roughly 13.8 s are left and 014 is shown. By then the music has
		// switched to TimeEnd.
		Assert.Contains("Time 014", shown);
		Assert.Contains("music TimeEnd", shown);
		shown = TestHost.Do("wait 14.5", "show");
		// Six beeps sound during these 14.5 s. The clock reads 000, but the time-over panel only
		// appears in the next 1.5 s.
		Assert.Equal(6, Count(shown, "clipTimeBeep"));
		Assert.Contains("Time 000", shown);
		Assert.DoesNotContain("PanelTimeOver", shown);
		shown = TestHost.Do("wait 1.5", "show");
		Assert.Contains("PanelTimeOver", shown);
		Assert.Contains("music GameOver", shown);
		Assert.Contains("TimeOverSelectLevel", shown);
		// Restart from the time-over panel. Frames are run until level_2 is loaded, plus one more
		// before the music is checked.
		TestHost.Do("click TimeOverRestart", "wait 1");
		while (Application.loadedLevelName != "level_2") Player.Frame();
		Player.Frame();
		Assert.Equal("LevelMusic1", TestHost.Find("Music").audio.clip.name);
		// The reloaded level plays LevelMusic1 from beyond 2 s, not from its start.
		Assert.True(TestHost.Find("Music").audio.time > 2);
	}

	[Fact]
	public void PauseStopsTheGameUnderTheDarkScreenUntilResumedAndOffersOptionsAndTheLevelSelect()
	{
		TestHost.Start("level_1");
		// A Restart click within the first second prints no scene line. The second click reloads
		// level_1.
		Assert.DoesNotContain("scene", TestHost.Do("wait 0.02", "click Restart", "wait 1"));
		Assert.Contains("scene level_1", TestHost.Do("click Restart", "wait 2"));
		string shown = TestHost.Do("wait 1", "click Pause", "wait 2", "show");
		Assert.Contains("PanelLevelMenu", shown);
		Assert.Contains("BlackBack", shown);
		// The snapshot right after pausing and one taken 2 s later both show the sheep on 2,2 and
		// 108 on the clock.
		foreach (string paused in new[] { shown, TestHost.Do("wait 2", "show") })
		{
			Assert.Contains("Sheep at 2,2", paused);
			Assert.Contains("Time 108", paused);
		}
		// Escape resumes the game. The panel and the dark screen go, and the output of the next
		// second differs.
		shown = TestHost.Do("key Escape", "wait 1", "show");
		Assert.DoesNotContain("PanelLevelMenu", shown);
		Assert.DoesNotContain("BlackBack", shown);
		Assert.NotEqual(shown, TestHost.Do("wait 1", "show"));
		// Escape pauses again. Options opens from the pause panel, and OK comes back to the pause
		// panel.
		Assert.Contains("PanelOptions", TestHost.Do("key Escape", "wait 2", "click PauseOptions", "wait 2", "show"));
		Assert.Contains("PanelLevelMenu", TestHost.Do("click OptionsOk", "wait 2", "show"));
		Assert.Contains("scene SelectLevel", TestHost.Do("click PauseSelectLevel", "wait 2"));
	}

	[Fact]
	public void ResumingByThePanelButtonLaysNoArrowOnTheCellBehindIt()
	{
		TestHost.Start("level_1");
		// The PauseResume click also lands over a board cell. The full stock and the absence of
		// ArrowLight show that no arrow was laid there.
		string shown = TestHost.Do("wait 1", "click Pause", "wait 2", "click PauseResume", "wait 1", "show");
		Assert.DoesNotContain("PanelLevelMenu", shown);
		Assert.Contains("Arrows 5", shown);
		Assert.DoesNotContain("ArrowLight", shown);
		Assert.NotEqual(shown, TestHost.Do("wait 1", "show"));
	}

	[Fact]
	public void AfterTheLastLevelTheSheepStopAtTheUfoAndTheFinishLeadsToTheMenu()
	{
		Assert.Contains("scene FinishGameLevel", Win("level_61", "CompletedNext"));
		string shown = TestHost.Do("wait 3.5", "show");
		// Both sheep are reported on 6,0, so the count is 2.
		Assert.Equal(2, Count(shown, "Sheep at 6,0"));
		Assert.Contains("music EndGame", shown);
		Assert.DoesNotContain("Score", shown);
		shown = TestHost.Do("wait 1", "show");
		Assert.Contains("scene FinishGame", shown);
		// BackToMenu is not there at first. Three seconds later the sheep are gone and Background2
		// has replaced Background1.
		Assert.DoesNotContain("BackToMenu", shown);
		shown = TestHost.Do("wait 3", "show");
		Assert.DoesNotContain("Sheep", shown);
		Assert.Contains("Background2", shown);
		Assert.DoesNotContain("Background1", shown);
		Assert.Contains("music EndGame", shown);
		Assert.Contains("scene Menu", TestHost.Do("click BackToMenu", "wait 3"));
	}
}
