/*
 * Base for in-game menu panels, providing restart, level select, settings and resume handlers that
 * subclasses can override and attach to buttons.
 */
using UnityEngine;

public class PanelInGame : Panel
{	
	protected virtual void ClickButtomRestartLevel(object obj)
	{
		BlockedAllButtom = true;
		ControllerScenes.LevelRestart();
	}
	
	protected virtual void ClickButtomSelectLevel(object obj)
	{
		ControllerScenes.LevelLoad(Scenes.SelectLevel, true, true);
	}
	
	protected virtual void ClickButtomSettings(object obj)
	{
		PanelOptions.Add(true);
		Hide();
	}
	
	protected virtual void ClickButtomBackToLevel(object obj)
	{
		// Resuming blocks the buttons, unpauses the game, fades the backdrop to zero and slides
		// the panel away.
		BlockedAllButtom = true;
		ControllerGamePause.Pause = false;
		PanelBlackBack.SetAlpha = 0;
		Hide();
	}
}
