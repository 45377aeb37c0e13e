/// <summary>
/// Shows the game-over panel for running out of time. It pauses play, darkens the background and
/// plays the game-over music, offering restart or level select.
/// </summary>
public class PanelTimeOver : PanelInGame
{
	protected override void Start()
	{
		base.Start();
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickButtomRestartLevel);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickButtomSelectLevel);
		ControllerGamePause.Pause = true;
		PanelBlackBack.SetAlpha = 0.25f;
		Music.PlayReplace(MusicList.GameOver);
	}

	public new static Panel Add()
	{
		return Panel.LoadPanel("Prefabs/GUI/Panels/PanelTimeOver");
	}
}
