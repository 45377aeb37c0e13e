/*
 * Edits display and audio settings. Volume scrolls are applied to `Music` and `Sound` immediately.
 * The resolution arrows step through the display's resolution list, and the window-mode buttons
 * toggle a local full-screen flag. `ClickOk` changes the resolution only when it differs from the
 * current one, then writes everything to `Profile.Settings`. `ClickBack` discards changes by
 * restoring both volumes from the profile. Both handlers then return to either the main menu or
 * the in-game menu, chosen by `inGameOrMenu`, and hide this panel. `Start` must load
 * `listResolutions` before `UpdateResolution` runs.
 */
using UnityEngine;

public class PanelOptions : Panel
{
	private bool fullScreen;

	private Resolution[] listResolutions;

	private int resolutionID;

	/// <summary>
	/// When true, the panel reopens `PanelLevelMenu` on close; when false, it calls
	/// `Menu.UpdatePanel`. It is set by `Add(bool)`.
	/// </summary>
	public bool inGameOrMenu;

	public TextMesh resolutionText;

	protected override void Start()
	{
		base.Start();
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickResolution);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickResolution);
		((PanelButtonScroll)this.listButtoms[2]).Scroll_Buttom += new MyEventHandler(this.ClickVollumeMusic);
		((PanelButtonScroll)this.listButtoms[3]).Scroll_Buttom += new MyEventHandler(this.ClickVollumeSound);
		this.listButtoms[4].Click_Buttom += new MyEventHandler(this.ClickBack);
		this.listButtoms[5].Click_Buttom += new MyEventHandler(this.ClickOk);
		this.listButtoms[6].Click_Buttom += new MyEventHandler(this.ClickWinMode);
		this.listButtoms[7].Click_Buttom += new MyEventHandler(this.ClickWinMode);
		this.fullScreen = Profile.Settings.FullScreen;
		this.UpdateWinMode();
		this.UpdateVolume();
		this.listResolutions = Display.Resolutions();
		this.UpdateResolution();
	}

	private void ClickVollumeSound(object obj)
	{
		Sound.SetVolume = ((PanelButtonScroll)obj).GetScrollLevel;
	}

	private void ClickVollumeMusic(object obj)
	{
		Music.SetVolume = ((PanelButtonScroll)obj).GetScrollLevel;
	}

	private void UpdateVolume()
	{
		((PanelButtonScroll)this.listButtoms[2]).SetScrollLevel = Profile.Settings.VolumeMusic;
		((PanelButtonScroll)this.listButtoms[3]).SetScrollLevel = Profile.Settings.VolumeSound;
	}

	private void UpdateResolution()
	{
		// If the saved width and height are not in the list, the selection falls back to the first
		// entry.
		this.resolutionID = 0;
		int resolutionWidth = Profile.Settings.ResolutionWidth;
		int resolutionHeight = Profile.Settings.ResolutionHeight;
		for (int i = 0; i < this.listResolutions.Length; i++)
		{
			if (resolutionWidth == this.listResolutions[i].width && resolutionHeight == this.listResolutions[i].height)
			{
				this.resolutionID = i;
				break;
			}
		}
		this.resolutionText.text = this.GetTextResolution;
	}

	private void ClickWinMode(object obj)
	{
		this.fullScreen = !this.fullScreen;
		this.UpdateWinMode();
	}

	/// <summary>
	/// Each mode turns on the renderer of one of the two buttons and sets that same button as
	/// blocked. The other button is hidden and left unblocked.
	/// </summary>
	private void UpdateWinMode()
	{
		this.listButtoms[6].renderer.enabled = this.fullScreen;
		this.listButtoms[7].renderer.enabled = !this.fullScreen;
		if (this.fullScreen)
		{
			this.listButtoms[6].blocked = true;
			this.listButtoms[7].blocked = false;
		}
		else
		{
			this.listButtoms[6].blocked = false;
			this.listButtoms[7].blocked = true;
		}
	}

	private void ClickResolution(object obj)
	{
		int id = ((PanelButton)obj).ID;
		// The button whose ID is 0 steps back through the list and ID 1 steps forward. The index
		// stops at the ends instead of wrapping.
		if (id == 0 && this.resolutionID - 1 >= 0)
		{
			this.resolutionID--;
		}
		if (id == 1 && this.resolutionID + 1 < this.listResolutions.Length)
		{
			this.resolutionID++;
		}
		this.resolutionText.text = this.GetTextResolution;
	}

	private void ClickOk(object obj)
	{
		int width = this.listResolutions[this.resolutionID].width;
		int height = this.listResolutions[this.resolutionID].height;
		// Only a differing size or mode triggers a resolution change, but the settings are saved
		// in every case.
		if (width != Display.Width || height != Display.Height || this.fullScreen != Screen.fullScreen)
		{
			Display.SetResolution(width, height, this.fullScreen);
		}
		Profile.Settings.ResolutionWidth = this.listResolutions[this.resolutionID].width;
		Profile.Settings.ResolutionHeight = this.listResolutions[this.resolutionID].height;
		Profile.Settings.FullScreen = this.fullScreen;
		Profile.Settings.VolumeMusic = ((PanelButtonScroll)this.listButtoms[2]).GetScrollLevel;
		Profile.Settings.VolumeSound = ((PanelButtonScroll)this.listButtoms[3]).GetScrollLevel;
		if (!this.inGameOrMenu)
		{
			Menu.UpdatePanel();
		}
		else
		{
			PanelLevelMenu.Add();
		}
		this.Hide();
	}

	private void ClickBack(object obj)
	{
		// Volumes were applied live while scrolling, so leaving without OK restores the saved
		// levels.
		Music.SetVolume = Profile.Settings.VolumeMusic;
		Sound.SetVolume = Profile.Settings.VolumeSound;
		if (!this.inGameOrMenu)
		{
			Menu.UpdatePanel();
		}
		else
		{
			PanelLevelMenu.Add();
		}
		this.Hide();
	}

	public static Panel Add(bool inGame)
	{
		PanelOptions panelOptions = (PanelOptions)Panel.LoadPanel("Prefabs/GUI/Panels/PanelOptions");
		panelOptions.inGameOrMenu = inGame;
		return panelOptions;
	}

	private string GetTextResolution
	{
		get
		{
			// Formats as width "x" height, for example "1280x720".
			return this.listResolutions[this.resolutionID].width + "x" + this.listResolutions[this.resolutionID].height;
		}
	}
}
