/*
 * Runs the closing scene. The static NextScene, called by EndMultSheep when the sheep drops below
 * -0.5, darkens the screen once through ControllerScenes. Update then waits until that fade stops,
 * swaps the first background for the second, unblocks the menu button and clears Dark.
 */
using UnityEngine;

public class FinishGame : MonoBehaviour 
{
	public PanelButton button = null;
	public Transform fone1 = null;
	public Transform fone2 = null;
	private static FinishGame thisLink = null;
	private bool sceneOnEarch = false;
	
	void Awake()
	{
		FinishGame.thisLink = this;
		useGUILayout = false;
	}
	
	void Start () 
	{
		this.button.Click_Buttom += new MyEventHandler(this.ClickBackMenu);
	}
	
	void Update () 
	{
		if(sceneOnEarch)
		{
			if(!ControllerScenes.AlphaPlaying)
			{
				if(ControllerScenes.Dark)
				{
					this.fone1.renderer.enabled = false;
					this.fone2.renderer.enabled = true;
					this.button.blocked = false;
					ControllerScenes.Dark = false;
				}
			}
		}
	}
	
	void ClickBackMenu(object obj)
	{
		ControllerScenes.LevelLoad(Scenes.Menu, false, true);
	}
	
	public static void NextScene()
	{
		if(!thisLink.sceneOnEarch)
		{
			thisLink.sceneOnEarch = true;
			ControllerScenes.Dark = true;
		}
	}
}
