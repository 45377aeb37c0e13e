/*
 * Screen reached through Go, which records in a static flag whether leaving it should quit the
 * game, then either hands the scene name to Loading.Level or loads it directly. Back returns to
 * the menu or quits, depending on that flag. Buy opens a web page and quits.
 */
using UnityEngine;

public class Nagscreen : MonoBehaviour 
{
	public PanelButton back;
	public PanelButton buy;
	private static bool clickQuit = false;
	
	// Use this for initialization
	void Awake()
	{
		useGUILayout = false;
	}
	void Start () 
	{
		this.back.Click_Buttom += new MyEventHandler(this.ClickBack);
		this.buy.Click_Buttom += new MyEventHandler(this.ClickBuy);
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		}
	}
	
	void ClickBuy(object obj)
	{
		Application.OpenURL("http://www.studio.example");
		GameInitializing.firstQuit = true;
		Application.Quit();
	}

	void ClickBack(object obj)
	{
		if(!clickQuit)
		{
			ControllerScenes.LevelLoad(Scenes.Menu, false, false);
		}
		else
		{
			Application.Quit();
		}
	}
	
	public static void Go(bool quit)
	{
		clickQuit = quit;
		if(!quit)
		{
			Loading.Level = Scenes.NagScreen;
		}
		else
		{
			ControllerScenes.LevelLoad(Scenes.NagScreen, false, false);
		}
	}
}
