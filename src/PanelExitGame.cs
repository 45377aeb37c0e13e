/*
 * An exit confirmation panel: button 0 quits the application, and button 1 slides the panel away.
 * Add loads the panel onto the camera.
 */
using UnityEngine;

public class PanelExitGame : Panel
{	
	protected override void Start () 
	{
		base.Start();
		
		// listButtoms must hold at least two buttons.
		listButtoms[0].Click_Buttom += new MyEventHandler(Yes);
		listButtoms[1].Click_Buttom += new MyEventHandler(No);
	}
	
	private void Yes(object obj)
	{
		Application.Quit();
	}
	
	private void No(object obj)
	{
		Hide();
	}
	
	public static PanelExitGame Add()
	{
		return (PanelExitGame)LoadPanel("Prefabs/GUI/Panels/PanelExitGame");
	}
}
