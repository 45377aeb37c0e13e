/*
 * Shows the in-game pause menu, which pauses play and darkens the background to 0.25. Its buttons
 * lead to level select, settings, or back to the level. Escape also returns to the level, but only
 * once the panel's vertical movement has nearly settled.
 */
using UnityEngine;

public class PanelLevelMenu : PanelInGame
{
	protected override void Start()
	{
		base.Start();
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickButtomSelectLevel);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickButtomSettings);
		this.listButtoms[2].Click_Buttom += new MyEventHandler(this.ClickButtomBackToLevel);
		ControllerGamePause.Pause = true;
		if (PanelBlackBack.SetAlpha != 0.25f)
		{
			PanelBlackBack.SetAlpha = 0.25f;
		}
	}

	protected override void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape) && base.GetPanelMoveY < 0.05f)
		{
			this.ClickButtomBackToLevel(null);
		}
	}

	public new static Panel Add()
	{
		return Panel.LoadPanel("Prefabs/GUI/Panels/PanelLevelMenu");
	}
}
