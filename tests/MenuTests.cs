/*
 * The menu side, played through the host's scenes by its commands: boot, menu, exit dialog, profiles,
 * options, level select, comics, music and sound, the demo limit and the version banner.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with TestHost.Start, TestHost.Fresh or Open. It drives the host by commands and
/// checks the printed lines, PlayerPrefs and Profile.
/// </summary>
public class MenuTests
{
	// A fresh game on `scene`, faded in.
	static void Open(string scene)
	{
		TestHost.Start(scene);
		TestHost.Run(1);
	}

	// Runs frames until `scene` is loaded; returns what the host printed meanwhile.
	static string Until(string scene)
	{
		string printed = "";
		// The loop is capped at 500 steps of 0.02 s (10 s), so a scene that never loads ends the
		// loop instead of hanging, and the caller's asserts fail.
		for (int i = 0; i < 500 && Application.loadedLevelName != scene; i++) printed += TestHost.Do("wait 0.02");
		return printed;
	}

	// A stored size among the other settings (reading one stores their defaults).
	static void Stored(int width, int height)
	{
		// The self-assignment reads FullScreen and then writes it back. This happens before width
		// and height are set.
		Profile.Settings.FullScreen = Profile.Settings.FullScreen;
		Profile.Settings.ResolutionWidth = width;
		Profile.Settings.ResolutionHeight = height;
	}

	/// <summary>
	/// Matches whole lines only, so "Play" does not match "Play [blocked]" or "PlayLevel".
	/// </summary>
	static bool Line(string shown, string line) { return shown.Split('\n').Contains(line); }

	/// <summary>
	/// Counts only exact whole-line matches.
	/// </summary>
	static int Count(string shown, string line) { return shown.Split('\n').Count(l => l == line); }

	[Fact]
	public void BootShowsEachLogoForItsPauseThenTheMenuAndAppliesTheStoredResolution()
	{
		TestHost.Fresh();
		// Two empty files are named as logos. The boot shows logo1 first, then logo3.
		Directory.CreateDirectory(Application.dataPath + "/Logo");
		File.WriteAllText(Application.dataPath + "/Logo/logo1.jpg", "");
		File.WriteAllText(Application.dataPath + "/Logo/logo3.jpg", "");
		Stored(1280, 720);
		// Commands.Start boots the game and returns what it printed, including the screen size
		// applied from the stored settings.
		string s = Host.Commands.Start();
		Assert.Contains("Logo logo1.jpg", s);
		Assert.Contains("screen 1280x720 full screen", s);
		// logo1 is still shown at 2.9 s and logo3 by 4.4 s. Space then leads through Loading to
		// Menu.
		Assert.Contains("Logo logo1.jpg", TestHost.Do("wait 2.9", "show"));
		Assert.Contains("Logo logo3.jpg", TestHost.Do("wait 1.5", "show"));
		Assert.Contains("scene Loading\nscene Menu", TestHost.Do("wait 0.5", "key Space", "wait 2"));
		// F11 writes the screenshot to the working directory; it is deleted afterwards.
		Assert.Contains("screenshot RunningSheep0.png", TestHost.Do("key F11"));
		Assert.True(File.Exists("RunningSheep0.png"));
		File.Delete("RunningSheep0.png");

		// No logo: straight to the menu; an unsupported stored size falls back to 800x600.
		TestHost.Fresh();
		// 1366x768 is stored here, and after the boot the stored settings read 800x600.
		Stored(1366, 768);
		Assert.Contains("scene Loading\nscene Menu", Host.Commands.Start());
		Assert.Equal(800, Profile.Settings.ResolutionWidth);
		Assert.Equal(600, Profile.Settings.ResolutionHeight);
	}

	[Fact]
	public void MenuButtonsOpenTheirPanelsWhichBlockTheMenuUntilClosed()
	{
		Open("Menu");
		string s = TestHost.Do("click Options", "wait 1", "show");
		Assert.Contains("PanelOptions(Clone)", s);
		// While the options panel is open, the menu buttons are blocked, and Escape does not open
		// the exit dialog.
		Assert.True(Line(s, "Play [blocked]") && Line(s, "Exit [blocked]"));
		Assert.DoesNotContain("PanelExitGame", TestHost.Do("key Escape", "wait 1", "show"));
		s = TestHost.Do("click OptionsBack", "show");
		// OptionsBack unblocks the menu buttons without any wait.
		Assert.True(Line(s, "Play") && Line(s, "Options") && Line(s, "Exit") && Line(s, "Profiles"));
		Assert.Contains("PanelProfile(Clone)", TestHost.Do("click Profiles", "wait 1", "show"));
		Assert.True(Line(TestHost.Do("click ProfilesOk", "wait 1.5", "show"), "Profiles"));
		Assert.Contains("PanelExitGame(Clone)", TestHost.Do("click Exit", "wait 1", "show"));
		TestHost.Do("click ExitNo");
		Assert.Contains("scene SelectLevel", TestHost.Do("click Play", "wait 1.5"));
	}

	[Fact]
	public void ExitDialogOpensOnEscapeNoSlidesItAwayYesQuits()
	{
		Open("Menu");
		string s = TestHost.Do("key Escape", "wait 1", "show");
		Assert.Contains("PanelExitGame(Clone)", s);
		Assert.True(Line(s, "Play [blocked]"));
		s = TestHost.Do("click ExitNo", "wait 2", "show");
		Assert.DoesNotContain("PanelExitGame", s);
		Assert.True(Line(s, "Play"));
		// After ExitNo, Escape reopens the dialog without quitting. ExitYes prints quit last and
		// sets Player.Quitted.
		Assert.DoesNotContain("quit", TestHost.Do("key Escape", "wait 1"));
		Assert.EndsWith("quit\n", TestHost.Do("click ExitYes"));
		Assert.True(Player.Quitted);
	}

	[Fact]
	public void ProfilesAreCreatedActivatedRenamedAndDeleted()
	{
		Open("Menu");
		// With no profiles, clicking Profile3 and then OK leaves one profile named Player, in the
		// first of five slots.
		Assert.Contains("ProfileName Player", TestHost.Do("click Profiles", "wait 1", "click Profile3", "click ProfilesOk", "wait 1.5", "show"));
		Assert.Equal(new[] { "Player", "", "", "", "" }, Profile.GetNames());
		// Typing Bob on slot 2 creates him at index 1 and makes him active.
		Assert.Contains("ProfileName Bob", TestHost.Do("click Profiles", "wait 1", "click Profile2", "type Bob", "click ProfilesOk", "wait 1.5", "show"));
		Assert.Equal(1, Profile.ActiveProfile);
		// Progress is stored for Bob, so the deletion below can be checked to remove his keys.
		Profile.SetStarInPack(1, 3, 1);
		Profile.ScoresAmountPlayer = 500;
		// Typing on Profile1 renames it to Ann and activates Ann. Bob keeps slot 2.
		Assert.Contains("ProfileName Ann", TestHost.Do("click Profiles", "wait 1", "click Profile1", "type Ann", "click ProfilesOk", "wait 1.5", "show"));
		Assert.Equal(new[] { "Ann", "Bob", "", "", "" }, Profile.GetNames());
		Assert.Contains("ProfileName Bob", TestHost.Do("click Profiles", "wait 1", "click Profile2", "click ProfilesOk", "wait 1.5", "show"));

		string s = TestHost.Do("click Profiles", "wait 1", "click Delete2", "wait 1", "show");
		Assert.Contains("PanelProfileDel(Clone)", s);
		s = TestHost.Do("click DeleteNo", "wait 1", "show");
		Assert.Contains("PanelProfile(Clone)", s);
		// DeleteNo returns to the profile panel and keeps Bob.
		Assert.True(Line(s, "Delete2") && Profile.PlayerIs(1));
		s = TestHost.Do("click Delete2", "wait 1", "click DeleteYes", "wait 1", "show");
		// Deletion removes profile 1 and its "1#" PlayerPrefs keys. The active profile falls back
		// to 0.
		Assert.False(Profile.PlayerIs(1) || PlayerPrefs.HasKey("1#StarsInPack1") || PlayerPrefs.HasKey("1#ScoresAmountPlayer"));
		Assert.Equal(0, Profile.ActiveProfile);
		Assert.DoesNotContain("Delete1", s);
		Assert.Contains("ProfileName Ann", TestHost.Do("click ProfilesOk", "wait 1.5", "show"));
	}

	[Fact]
	public void OptionsStepResolutionsSwitchModeDragVolumesAndStoreOnOk()
	{
		Open("Menu");
		// Three steps down reach 640x480, and twelve clicks up end at 1920x1200. One step down
		// from there gives 1920x1080.
		Assert.Contains("Resolution 640x480", TestHost.Do("click Options", "wait 1", "click ResolutionDown", "click ResolutionDown", "click ResolutionDown", "show"));
		for (int i = 0; i < 12; i++) TestHost.Do("click ResolutionUp");
		Assert.Contains("Resolution 1920x1200", TestHost.Do("show"));
		// The chosen Windowed mode shows as blocked. Dragging the music slider to x 500 gives
		// 0.48, and dragging the sound slider to x 600 gives 0.68.
		string s = TestHost.Do("click ResolutionDown", "click Windowed", "down MusicVolume", "mouse 500 300", "up", "down SoundVolume", "mouse 600 300", "up", "show");
		Assert.Contains("Resolution 1920x1080", s);
		Assert.True(Line(s, "Windowed [blocked]") && !s.Contains("FullScreen"));
		Assert.Contains("music MenuMusic volume 0.48", s);
		AudioSource sound = TestHost.Find("Sound").audio;
		Assert.Equal(0.68f, sound.volume, 2);
		// OK applies the window mode and size and stores them with both volumes.
		Assert.Contains("screen 1920x1080 window", TestHost.Do("click OptionsOk", "wait 1", "show"));
		Assert.True(Profile.Settings.ResolutionWidth == 1920 && Profile.Settings.ResolutionHeight == 1080 && !Profile.Settings.FullScreen);
		Assert.Equal(0.48f, Profile.Settings.VolumeMusic, 2);
		Assert.Equal(0.68f, Profile.Settings.VolumeSound, 2);

		// Both sliders dragged far right reach 1.00. OptionsBack returns them to the stored 0.48
		// and 0.68.
		s = TestHost.Do("click Options", "wait 1", "down MusicVolume", "mouse 1900 300", "up", "down SoundVolume", "mouse 1900 300", "up", "show");
		Assert.Contains("volume 1.00", s);
		Assert.Equal(1, sound.volume);
		Assert.Contains("volume 0.48", TestHost.Do("click OptionsBack", "show"));
		Assert.Equal(0.68f, sound.volume, 2);

		// From the pause menu the panel returns to the pause menu.
		Player.LoadScene("level_2");
		// Options opened from the pause menu replaces that menu, and OK brings it back.
		s = TestHost.Do("wait 1", "click Pause", "wait 1", "click PauseOptions", "wait 1.5", "show");
		Assert.True(s.Contains("PanelOptions(Clone)") && !s.Contains("PanelLevelMenu"));
		s = TestHost.Do("click OptionsOk", "wait 1.5", "show");
		Assert.True(s.Contains("PanelLevelMenu(Clone)") && !s.Contains("PanelOptions"));
	}

	[Fact]
	public void LevelSelectShowsNineLevelsStarsLocksAndBossCosts()
	{
		Open("SelectLevel");
		string s = TestHost.Do("show");
		// With a fresh profile the select screen opens on level 1 with no stars. Slot5 is the
		// shown level and no Slot4 is listed; Slot6 is locked.
		Assert.True(Line(s, "LevelNumber 001") && Line(s, "StarsTotal 0") && Line(s, "Previous [blocked]") && Line(s, "PlayLevel"));
		Assert.True(Line(s, "Slot5 meshTipLevel[1]") && Line(s, "Rating5 meshEnergy[0]") && Line(s, "Slot6 meshTipLevel[0] [blocked]") && !s.Contains("Slot4"));
		s = TestHost.Do("click Next", "show");
		Assert.True(Line(s, "LevelNumber 002") && Line(s, "PlayLevel [blocked]") && Line(s, "Slot4 meshTipLevel[1]"));

		// Levels 2 to 20 are opened, level 19 gets 2 stars and the total is 30. Going back to the
		// menu and Play again reloads the select screen, which opens on level 20.
		for (int i = 2; i <= 20; i++) Profile.SetLevelOpenInPack(i, true, 1);
		Profile.SetStarInPack(19, 2, 1);
		Profile.StarsAmountPlayer = 30;
		Assert.Contains("scene Menu", TestHost.Do("click Back", "wait 1.5"));
		s = TestHost.Do("click Play", "wait 1.5", "show");
		Assert.True(Line(s, "LevelNumber 020") && Line(s, "Slot5 meshBossLevel[0] [blocked]") && Line(s, "PlayLevel [blocked]"));
		// 30 stars is short of the cost of 55, so the boss slot and PlayLevel are blocked. Slot3
		// is two before the shown level, which is level 18.
		Assert.True(Line(s, "BossStars 30") && Line(s, "BossCost 55") && Line(s, "Rating4 meshEnergy[2]") && Line(s, "Slot6 meshTipLevel[0] [blocked]"));
		Assert.Contains("scene Loading\nscene level_18", TestHost.Do("click Slot3", "wait 3"));

		TestHost.Fresh();
		// The CHEATCODE profile opens every level with 333 stars, and the select screen opens on
		// level 61 with the boss slot open.
		Profile.CreatePlayer(Profile.CHEATCODE, 1);
		Player.LoadScene("SelectLevel");
		s = TestHost.Do("wait 1", "show");
		Assert.True(Line(s, "LevelNumber 061") && Line(s, "StarsTotal 333") && Line(s, "Next [blocked]") && Line(s, "Slot5 meshBossLevel[1]"));
		Assert.Contains("scene Loading\nscene level_61", TestHost.Do("click PlayLevel", "wait 3"));
	}

	[Fact]
	public void ComicShowsItsFramesOneByOneCanBeSkippedAfterThreeSecondsThenTheLevel()
	{
		Open("SelectLevel");
		TestHost.Do("click PlayLevel");
		Assert.Contains("scene Loading", Until("Commix_1"));
		string s = TestHost.Do("wait 0.6", "show");
		Assert.True(s.Contains("Frame1") && !s.Contains("Frame2"));
		// Space at 0.6 s, before three seconds, does not leave the comic, and the frames keep
		// coming one by one. Space at about 4.6 s loads level_1.
		s = TestHost.Do("key Space", "wait 2", "show");
		Assert.True(s.Contains("scene Commix_1") && s.Contains("Frame2") && !s.Contains("Frame3"));
		Assert.Contains("Frame3", TestHost.Do("wait 2", "show"));
		Assert.Contains("scene Loading\nscene level_1", TestHost.Do("key Space", "wait 3"));
	}

	[Fact]
	public void MenuMusicFadesInAndGoesOnIntoLevelSelectClicksSoundOncePerTenthOfASecond()
	{
		TestHost.Start("Menu");
		// The volume is 0.30 at 0.3 s and 1.00 by 1.3 s.
		Assert.Contains("music MenuMusic volume 0.30", TestHost.Do("wait 0.3", "show"));
		Assert.Contains("music MenuMusic volume 1.00", TestHost.Do("wait 1", "show"));
		AudioSource music = TestHost.Find("Music").audio;
		Assert.True(Line(TestHost.Do("click Play", "show"), "sound clipClickButton"));
		string s = TestHost.Do("wait 1.5", "show");
		Assert.True(s.Contains("scene SelectLevel") && s.Contains("music MenuMusic volume 1.00"));
		// The same AudioSource carries on into SelectLevel. Its time stays within 0.05 s of the
		// time since startup, so the track was never restarted.
		Assert.Same(music, TestHost.Find("Music").audio);
		Assert.InRange(music.time, Time.realtimeSinceStartup - 0.05f, Time.realtimeSinceStartup);
		// Two clicks in one frame give one click sound. After 0.1 s the next click sounds again.
		Assert.Equal(1, Count(TestHost.Do("click Next", "click Previous", "show"), "sound clipClickButton"));
		Assert.Equal(1, Count(TestHost.Do("wait 0.1", "click Next", "show"), "sound clipClickButton"));

		TestHost.Start("SelectLevel");
		// Started directly on SelectLevel, the music fades in there as well.
		Assert.Contains("music MenuMusic volume 0.30", TestHost.Do("wait 0.3", "show"));
	}

	[Fact]
	public void DemoLimitLeadsToTheNagscreenAndQuittingShowsItOnce()
	{
		TestHost.Fresh();
		// With LEVELDEMO set to 1 and level 2 open, PlayLevel goes through Loading to the
		// Nagscreen.
		Scenes.LEVELDEMO = 1;
		Profile.SetLevelOpenInPack(2, true, 1);
		Player.LoadScene("SelectLevel");
		Assert.Contains("scene Loading\nscene Nagscreen", TestHost.Do("wait 1", "click PlayLevel", "wait 1"));
		Assert.Contains("scene Menu", TestHost.Do("wait 1", "click NagBack", "wait 1.5"));
		// In the demo, ExitYes shows the Nagscreen instead of quitting, and NagBack there quits.
		string s = TestHost.Do("click Exit", "wait 1", "click ExitYes", "wait 2");
		Assert.True(s.Contains("scene Nagscreen") && !s.Contains("quit") && !Player.Quitted);
		Assert.EndsWith("quit\n", TestHost.Do("click NagBack"));

		TestHost.Fresh();
		Scenes.LEVELDEMO = 1;
		Player.LoadScene("level_1");
		// Winning level 1 and clicking Next also lands on the Nagscreen. NagBuy opens the studio
		// page and quits.
		Assert.Contains("scene Loading\nscene Nagscreen", TestHost.Do("drag 6 2 6 0", "wait 10", "click CompletedNext", "wait 2"));
		Assert.Equal("url http://www.studio.example\nquit\n", TestHost.Do("wait 1", "click NagBuy"));
	}

	[Fact]
	public void VersionBannerIsDrawnAndOutsideItsDatesOpensTheStudioPageAndQuits()
	{
		Open("Menu");
		VersionGame.Add();
		TestHost.Run(0.1f);
		Assert.Contains("This version is not for release!", TestHost.Labels);
		// Nothing quits during the first 119 s. Within the next 61 s the studio page is opened and
		// the game quits.
		Assert.DoesNotContain("quit", TestHost.Do("wait 119"));
		Assert.Contains("url http://www.game-studio.example/\nquit", TestHost.Do("wait 61"));
	}
}
