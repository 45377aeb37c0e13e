/*
 * The rules under the jobs, through the real classes on the stand-in engine: Profile's keys and
 * lines, Scenes' and SelectLevel's level numbers, costs and packs, and the board (a sheep walking
 * cell to cell, turning at fences and closed cells, falling off, keeping its distance; FloorTurn).
 */
using System;
using Host;
using UnityEngine;
using Xunit;

public class RulesTests
{
	#region Profile
	[Fact]
	public void ProfileKeepsSettingsProfilesAndLinesUnderItsKeys()
	{
		TestHost.Fresh();
		// one missing setting writes all five defaults; fullscreen is stored inverted
		Assert.Equal(768, Profile.Settings.ResolutionHeight);
		Assert.True(Profile.Settings.FullScreen);
		Assert.Equal(0, PlayerPrefs.GetInt("FullScreen"));
		Assert.Equal(1024, PlayerPrefs.GetInt("ResolutionWidth"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("VolumeSound"));
		Profile.Settings.FullScreen = false;
		Assert.False(Profile.Settings.FullScreen);

		// the default profile, and pack 1's lines: first level open, no stars, no scores
		Assert.Equal(new[] { "Player", "", "", "", "" }, Profile.GetNames());
		Assert.Equal("Player", PlayerPrefs.GetString("0#PlayerName"));
		Assert.Equal(61, Profile.GetLevelOpenInPack(1).Length);
		Assert.Equal("1" + new string('0', 60), PlayerPrefs.GetString("0#LevelOpenInPack1"));
		Profile.SetLevelOpenInPack(3, true, 1);
		Profile.SetLevelOpenInPack(1, false, 1);
		Assert.Equal("001", PlayerPrefs.GetString("0#LevelOpenInPack1").Substring(0, 3));
		Profile.SetStarInPack(3, 2, 1);
		Assert.Equal(2, Profile.GetStarInLevel(3, 1));
		Assert.Equal("002", PlayerPrefs.GetString("0#StarsInPack1").Substring(0, 3));
		Assert.Equal(61, Profile.GetStarsInPack(1).Length);
		Profile.SetScoresInLevel(2, 40, 1);
		Profile.SetScoresInLevel(61, 7, 1);
		Assert.StartsWith("s0s40s0s", PlayerPrefs.GetString("0#ScoresInPack1"));
		Assert.Equal(40, Profile.GetScoresLevel(2, 1));
		Assert.Equal(7, Profile.GetScoresLevel(61, 1));
		Assert.Equal(0, Profile.GetAmountStarsInPack(1, 1));

		// a second profile keeps its own data; renaming never creates one
		Profile.CreatePlayer("Ann", 2);
		Assert.Equal(2, Profile.ActiveProfile);
		Assert.False(Profile.GetLevelOpenInPack(1)[2]);
		Profile.StarsAmountPlayer = 5;
		Profile.SetAmountStarsInPack(1, 5, 1);
		Profile.NameRename(3, "Bo");
		Assert.False(Profile.PlayerIs(3));
		Profile.ActiveProfile = 7;
		Assert.Equal(2, Profile.ActiveProfile);

		// deleting the active profile clears its keys and activates the first named slot; an inactive one leaves it
		Profile.Delete(2);
		Assert.False(Profile.PlayerIs(2));
		Assert.False(PlayerPrefs.HasKey("2#StarsAmountPlayer") || PlayerPrefs.HasKey("2#LevelOpenInPack1") || PlayerPrefs.HasKey("2#AmountStarsInPack1"));
		Assert.Equal(0, Profile.ActiveProfile);
		Profile.CreatePlayer("Cy", 4);
		Profile.ActiveProfile = 0;
		Profile.Delete(4);
		Assert.Equal(0, Profile.ActiveProfile);
		Profile.CreatePlayer("Ann", 2);
		Assert.Equal(0, Profile.StarsAmountPlayer);
		Assert.Equal(0, Profile.GetStarInLevel(3, 1));
		Assert.False(Profile.GetLevelOpenInPack(1)[2]);

		// the cheat name opens the whole pack and gives 333 stars, but only when the line is first made
		Profile.CreatePlayer(Profile.CHEATCODE, 1);
		Assert.All(Profile.GetLevelOpenInPack(1), Assert.True);
		Assert.Equal(333, Profile.StarsAmountPlayer);
		Profile.NameRename(2, Profile.CHEATCODE);
		Profile.ActiveProfile = 2;
		Assert.False(Profile.GetLevelOpenInPack(1)[1]);
		Assert.Equal(0, Profile.StarsAmountPlayer);
	}
	#endregion

	#region Scenes and SelectLevel
	[Fact]
	public void LevelNamesNumbersCostsPacksAndLastLevel()
	{
		TestHost.Fresh();
		Assert.Equal("level_5", Scenes.Level(5));
		Assert.Equal("Commix_3", Scenes.Commix(3));
		Assert.Equal("level_10", Scenes.NextLevel("level_9"));
		Assert.Equal(12, Scenes.GetNomberLevel("level_12"));
		Assert.Equal(0, Scenes.GetNomberLevel("Commix_1"));
		Player.LoadScene("level_7");
		Assert.Equal(7, Scenes.GetNomberLevel());
		Assert.Equal("007", Scenes.GetTextNomberLevel);
		Player.LoadScene("level_61");
		Assert.Equal("061", Scenes.GetTextNomberLevel);

		// the boss gates cost stars; the rest are free
		Assert.Equal(new[] { 0, 55, 0, 115, 180 }, Array.ConvertAll(new[] { 19, 20, 21, 40, 61 }, SelectLevel.GetLevelCost));
		Assert.True(SelectLevel.GetOpenLevel(21));
		Assert.False(SelectLevel.GetOpenLevel(20));
		Profile.StarsAmountPlayer = 55;
		Assert.True(SelectLevel.GetOpenLevel(20));
		Assert.False(SelectLevel.GetOpenLevel(40));
		Assert.Equal(new[] { 1, 1, 0 }, Array.ConvertAll(new[] { 1, 61, 62 }, SelectLevel.GetNomberPack));

		// the last level is the one before the first locked one
		Assert.Equal(1, SelectLevel.LastLevel(1));
		Profile.SetLevelOpenInPack(2, true, 1);
		Profile.SetLevelOpenInPack(4, true, 1);
		Assert.Equal(2, SelectLevel.LastLevel(1));
		Assert.Equal(0, SelectLevel.LastLevel(0));
		Profile.CreatePlayer(Profile.CHEATCODE, 1);
		Assert.Equal(61, SelectLevel.LastLevel(1));
	}
	#endregion

	#region Board
	// Loads a board width x depth (the host's level board without units) with what `units` puts on its MapBlock, and runs its first frame.
	static void Board(int width, int depth, Action<Transform> units)
	{
		TestHost.Fresh();
		Player.RegisterScene("board", () => units(LevelScenes.Board(width, depth)));
		Player.LoadScene("board");
		Player.Frame();
	}

	[Fact]
	public void SheepStepsTurnsAtFenceAndClosedCellAndFallsOffTheFloor()
	{
		// 3x3 board: the sheep walks +x along z 2; a fence closes the +x side of 2,2; a rock closes cell 2,0
		CharacterSheep s = null;
		Board(3, 3, m =>
		{
			s = LevelScenes.Walker<CharacterSheep>(m, "Sheep", 0, 2, 270, "Sheep");
			LevelScenes.Unit<Fence>(m, "Fence", 2, 2, 270);
			LevelScenes.Unit<Decoration>(m, "Rock", 2, 0);
		});
		string path = "0,2";
		float y = 0;
		int frames = 0;
		for (; s && frames < 600; frames++)
		{
			string cell = s.RetX + "," + s.RetZ;
			if (!s.Stop && !path.EndsWith(cell)) path += " " + cell;
			y = s.RetVector3.y;
			Player.Frame();
		}
		// it turns clockwise at the fence (up, -z), then clockwise again before the closed cell (right, -x), drops past 0,1 and is gone a second later (one cell a second)
		Assert.Equal("0,2 1,2 2,2 2,1 1,1 0,1", path);
		Assert.True(y < -4);
		Assert.InRange(frames, 320, 340);
	}

	[Fact]
	public void FasterSheepKeepsItsDistanceBehindAnother()
	{
		// B walks three times as fast behind A, the same way: it closes up to one cell and stays there
		CharacterSheep a = null, b = null;
		Board(8, 1, m =>
		{
			a = LevelScenes.Walker<CharacterSheep>(m, "A", 1, 0, 270, "Sheep");
			b = LevelScenes.Walker<CharacterSheep>(m, "B", 0, 0, 270, "Sheep");
		});
		b.FastMove(10, 3);
		float gap = 9;
		for (int i = 0; i < 250; i++) { Player.Frame(); gap = Math.Min(gap, a.RetXf - b.RetXf); }
		Assert.InRange(gap, 0.9f, 1.01f);
		Assert.InRange(a.RetXf - b.RetXf, 0.9f, 1.1f);
	}

	[Fact]
	public void FloorTurnKeepsToFloorWithoutFencesClockwiseFirst()
	{
		// 3x2 board; a fence on the -x side of 1,0 also closes the +x side of 0,0; a sheep that nothing sets walking
		CharacterSheep s = null;
		Board(3, 2, m =>
		{
			LevelScenes.Unit<Fence>(m, "Fence", 1, 0, 90);
			s = LevelScenes.Unit<CharacterSheep>(null, "Sheep", 0, 0, 0, "Sheep");
		});
		Assert.True(MapFence.FenceIs(0, 0, MoveTo.left) && MapFence.FenceIs(1, 0, MoveTo.right));
		// FenceIsTurn heeds fences only: up, off the floor, is free
		Assert.True(MapFence.FenceIsTurn(s));
		Assert.Equal(MoveTo.up, s.Direction);
		// up and right lead off the floor, left is fenced: back
		Assert.True(MapFloor.FloorTurn(s));
		Assert.Equal(MoveTo.down, s.Direction);
		Assert.True(MapFloor.FloorTurn(s));
		Assert.Equal(MoveTo.down, s.Direction);
		// from 1,1 facing down both sides have floor: clockwise (left, +x) first
		s.transform.position = new Vector3(1, 0, 1);
		Assert.True(MapFloor.FloorTurn(s));
		Assert.Equal(MoveTo.left, s.Direction);
		// no floor around: no way, the direction stays
		s.transform.position = new Vector3(5, 0, 5);
		Assert.False(MapFloor.FloorTurn(s));
		Assert.Equal(MoveTo.left, s.Direction);
	}
	#endregion
}
