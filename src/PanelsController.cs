/*
 * Drives the in-game HUD, and `Awake` publishes it as `linkGo`. It fades the level number in and
 * out, and keeps the reset button blocked for the first 0.8 s. It opens the pause menu from the
 * pause button or Escape. It also sequences the end-of-level panels. Level-complete and
 * sheeps-over requests are stored as code 1 or 2 in `timeToShowPanel` and shown after 0.8 s, while
 * time-over is shown at once. `ShowPanel` blocks both HUD buttons and hooks the panel's close
 * event only when no panel is active. `ClosePanelMenu` unblocks them again.
 */
using UnityEngine;

public class PanelsController : MonoBehaviour
{
	public PanelButton ButtonPauseInGame;

	public PanelButton ButtonResetInGame;

	private const float TIME_TO_SHOW = 0.8f;

	private float unblockedButtonResetInGame = 0.8f;

	private float timeToShowPanelSheepsOver;

	public static PanelsController linkGo;

	public My3DGuiNumber nomberLevel;

	/// <summary>
	/// 0 means no end panel is pending, 1 means level completed, and 2 means sheeps over. The first
	/// request wins.
	/// </summary>
	private int timeToShowPanel;

	private bool activate;

	private bool hideGUI;

	private bool nomberLevelShow = true;

	private float nomberLevelApha;

	private void Awake()
	{
		base.useGUILayout = false;
		PanelsController.linkGo = this;
	}

	private void Start()
	{
		this.ButtonResetInGame.blocked = true;
		this.ButtonPauseInGame.Click_Buttom += new MyEventHandler(this.ClickButtonPauseInGame);
		this.ButtonResetInGame.Click_Buttom += new MyEventHandler(this.ClickButtonResetInGame);
		// With the HUD hidden, both buttons stay blocked and use the Hide effect, and the
		// end-panel timer in `Update` never runs.
		if (ControllerLevel.thisLink.hideGUI)
		{
			this.hideGUI = true;
			this.ButtonResetInGame.blockedEffect = PanelButton.EffectBlocked.Hide;
			this.ButtonPauseInGame.blockedEffect = PanelButton.EffectBlocked.Hide;
			this.ButtonResetInGame.blocked = true;
			this.ButtonPauseInGame.blocked = true;
		}
		string textNomberLevel = Scenes.GetTextNomberLevel;
		// A level text of "000" suppresses the level-number display entirely.
		if (textNomberLevel != "000")
		{
			this.nomberLevel.SetNumber(textNomberLevel);
			this.nomberLevel.SetAlpha = 0f;
		}
		else
		{
			this.nomberLevelShow = false;
		}
	}

	private void Update()
	{
		this.ShowNomberLevel();
		if (!this.hideGUI)
		{
			if (this.ButtonResetInGame.blocked && this.unblockedButtonResetInGame > 0f)
			{
				this.unblockedButtonResetInGame -= ControllerGamePause.deltaTime;
				if (this.unblockedButtonResetInGame <= 0f)
				{
					this.ButtonResetInGame.blocked = false;
				}
			}
			this.TimeShowPanel();
		}
		// Escape opens the menu only while the reset button is unblocked. `ShowPanel` blocks it,
		// so Escape cannot stack menus.
		if (Input.GetKeyDown(KeyCode.Escape) && !this.ButtonResetInGame.blocked)
		{
			this.ShowPanel(PanelLevelMenu.Add());
		}
	}

	private void TimeShowPanel()
	{
		// Waits while another panel is active and resumes counting once `ClosePanelMenu` clears
		// `activate`.
		if (!this.activate && this.timeToShowPanel > 0)
		{
			this.timeToShowPanelSheepsOver += ControllerGamePause.deltaTime;
			if (this.timeToShowPanelSheepsOver >= TIME_TO_SHOW)
			{
				if (this.timeToShowPanel == 1)
				{
					this.ShowPanel(PanelLevelCompleted.Add());
				}
				if (this.timeToShowPanel == 2)
				{
					this.ShowPanel(PanelSheepsOver.Add());
				}
				this.timeToShowPanel = 0;
				this.timeToShowPanelSheepsOver = 0f;
			}
		}
	}

	private void ClickButtonPauseInGame(object obj)
	{
		this.ShowPanel(PanelLevelMenu.Add());
	}

	private void ClickButtonResetInGame(object obj)
	{
		this.ButtonResetInGame.blocked = true;
		ControllerScenes.LevelRestart();
	}

	private void ClosePanelMenu(object obj)
	{
		this.ButtonPauseInGame.blocked = false;
		this.ButtonResetInGame.blocked = false;
		this.activate = false;
	}

	public void ShowPanelTimeOver()
	{
		// The time-over panel is skipped when a level-complete or sheeps-over panel is already
		// pending.
		if (this.timeToShowPanel == 0)
		{
			this.ShowPanel(PanelTimeOver.Add());
		}
	}

	public void ShowPanelSheepsOver()
	{
		if (this.timeToShowPanel == 0)
		{
			this.timeToShowPanel = 2;
		}
	}

	public void ShowPanelLevelCompleted()
	{
		if (this.timeToShowPanel == 0)
		{
			this.timeToShowPanel = 1;
		}
	}

	private void ShowPanel(Panel pan)
	{
		// While a panel is already active, the new panel is still loaded but its close event is
		// not hooked.
		if (!this.activate)
		{
			this.activate = true;
			this.ButtonPauseInGame.blocked = true;
			this.ButtonResetInGame.blocked = true;
			pan.Close_Panel += new MyEventHandler(this.ClosePanelMenu);
		}
	}

	private void ShowNomberLevel()
	{
		if (this.nomberLevelShow)
		{
			// The timer uses `Time.deltaTime`, so it keeps running while paused, at 0.4 units per
			// second. It fades in from 0.5 to 1 (alpha up to 0.5), holds until 1.5, fades out by
			// 2, and is cleared after 2.5, which is about 6.25 s in total.
			this.nomberLevelApha += Time.deltaTime / 2.5f;
			if (this.nomberLevelApha > 0.5f && this.nomberLevelApha < 1f)
			{
				this.nomberLevel.SetAlpha = this.nomberLevelApha - 0.5f;
			}
			if (this.nomberLevelApha > 1.5f && this.nomberLevelApha < 2f)
			{
				this.nomberLevel.SetAlpha = 0.5f - (this.nomberLevelApha - 1.5f);
			}
			if (this.nomberLevelApha > 2.5f)
			{
				this.nomberLevelShow = false;
				this.nomberLevel.Reset();
			}
		}
	}
}
