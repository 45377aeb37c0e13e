/*
 * Applies the saved screen resolution once per run, falling back to 800x600 when Display rejects
 * it; the static oneLoad skips this on later scene loads. Every frame Display handles pending
 * resolution changes and F11 saves a numbered screenshot. In demo builds the first quit is
 * cancelled to show a nag screen.
 */
using UnityEngine;

public class GameInitializing : MonoBehaviour
{
	static bool oneLoad;
	static int screenshotID;
	public static bool firstQuit;
	
	#region __________
	void Awake()
	{
		if(!oneLoad){
			oneLoad = true;
			
			if(!Display.ResolutionIs(Profile.Settings.ResolutionWidth, Profile.Settings.ResolutionHeight))
			{
				Profile.Settings.ResolutionWidth = 800;
				Profile.Settings.ResolutionHeight = 600;
			}
			
			Display.SetResolution(Profile.Settings.ResolutionWidth, Profile.Settings.ResolutionHeight, Profile.Settings.FullScreen);
		}
		
		Display.DoReplaceResalution();
		
		useGUILayout = false;
	}
	
	void Update ()
	{
		Display.UpdateReplaceResolution();
		
		if(Input.GetKeyDown(KeyCode.F11)){
			Application.CaptureScreenshot("RunningSheep"+screenshotID+".png");
			screenshotID++;
		}
	}
	#endregion
	
	void OnApplicationQuit()
	{
		if(Scenes.LEVELDEMO != 0 && !firstQuit){
			Nagscreen.Go(true);
			firstQuit = true;
			Application.CancelQuit();
		}
	}
}
