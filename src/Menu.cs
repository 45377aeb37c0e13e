/*
 * Main menu: buttons 0 to 3 open level selection, options, the exit prompt and the profile panel.
 * Opening a panel blocks every button and the Escape key. The static UpdatePanel, reached here
 * through the exit panel's close event, lifts that block and refreshes the shown profile name.
 */
using UnityEngine;

public class Menu : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so the static UpdatePanel can reach the live menu; the null check there covers
	/// calls made while no menu exists.
	/// </summary>
	private static Menu thisLink = null;
	public PanelButton[] listButtoms;
	public TextMesh profileText = null;
	private string profileName = null;
	private bool blockAll = false;
	
	void Awake()
	{
		Menu.thisLink = this;
		useGUILayout = false;
	}
	
	void Start () 
	{
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		}
		
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickButtomSelectLevel);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickButtomOptions);
		this.listButtoms[2].Click_Buttom += new MyEventHandler(this.ButtomExit);
		this.listButtoms[3].Click_Buttom += new MyEventHandler(this.ClickButtomProfile);
		this.profileName = Profile.Name;
		this.profileText.text = profileName;
	}
	
	void Update () 
	{
		if(!this.blockAll)
		{
			// Escape acts like the exit button, but only while no panel is open.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				ButtomExit(null);
			}
		}
	}
	
	void ClickButtomSelectLevel(object obj)
	{
		ControllerScenes.LevelLoad(Scenes.SelectLevel, false, false);
	}
	
	void ButtomExit(object obj)
	{
		PanelExitGame c =  PanelExitGame.Add();
		c.Close_PanelStartFx += new MyEventHandler(this.UpdatePanel);
		this.BlockAll();
	}
	
	void ClickButtomOptions(object obj)
	{
		PanelOptions.Add(false);
		this.BlockAll();
	}
	
	void ClickButtomProfile(object obj)
	{
		PanelProfile.Add();
		this.BlockAll();
	}
	
	void BlockAll()
	{
		this.blockAll = true;
		foreach(PanelButton bt in this.listButtoms)
		{
			bt.blocked = true;
		}
	}
	
	void UpdatePanel(object obj)
	{
		Menu.UpdatePanel();
	}
	
	public static void UpdatePanel()
	{
		if(Menu.thisLink != null)
		{
			Menu.thisLink.blockAll = false;
			Menu.thisLink.profileName = Profile.Name;
			Menu.thisLink.profileText.text = Menu.thisLink.profileName;
			
			foreach(PanelButton bt in Menu.thisLink.listButtoms)
			{
				bt.blocked = false;
			}
		}
	}
}
