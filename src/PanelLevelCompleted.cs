/*
 * Runs the level-complete screen. `Start` pauses play, works out a 1–3 star rating from the sheep
 * and energy percentages, and saves any improvement to the profile. It then unlocks the next level
 * and fills in the boss-progress counters. `Update` waits 0.8 s, then releases one star every 0.5
 * s. Each star slides forward in z to its stored rest position, raises the boss counter, plays a
 * sound and shakes the panel briefly. Meanwhile the score line eases toward
 * `ControllerScores.Scores`. `StaticUpdate` must run before the profile code in `Start`, because
 * that code relies on `ratingHowMuchRating`.
 */
using UnityEngine;

public class PanelLevelCompleted : PanelInGame
{
	public My3DGuiNumber nomber;

	public My3DGuiLineNumbers scoreLine;

	public My3DGuiLineNumbers statSheep;

	public My3DGuiLineNumbers statEnergy;

	public Transform statEnergyPanel;

	public Transform statSheepPanel;

	public My3DGuiLineNumbers bossStateTic;

	public My3DGuiLineNumbers bossStateTo;

	public Transform bossStateElement;

	public Transform[] LevelRating = new Transform[3];

	/// <summary>
	/// Holds each star's resting z, captured in `StaticUpdate` before the star is pushed back.
	/// </summary>
	private float[] positionToZ = new float[3];

	private bool[] levelRatingShow = new bool[3];

	/// <summary>
	/// Countdown in seconds before the first star starts to appear.
	/// </summary>
	private float ratingStartStatic = 0.8f;

	private float ratingSowRatingTime;

	private int ratingShowRating;

	private int ratingHowMuchRating;

	private int bossState;

	private bool shaking;

	private bool bossStateActive;

	private float shakingTo;

	private float shakingZ;

	private float ScoreAddSlow;

	protected override void Start()
	{
		base.Start();
		ControllerScores.Reset();
		this.nomber.SetNumber(Scenes.GetTextNomberLevel);
		this.listButtoms[0].Click_Buttom += new MyEventHandler(this.ClickButtomSelectLevel);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(this.ClickButtomRestartLevel);
		this.listButtoms[2].Click_Buttom += new MyEventHandler(this.ButtomNextLevel);
		ControllerGamePause.Pause = true;
		PanelBlackBack.SetAlpha = 0.25f;
		Music.PlayReplace(MusicList.Win);
		this.shakingZ = this._transform.localPosition.z;
		this.StaticUpdate();
		int nomberLevel = Scenes.GetNomberLevel();
		int nomberPack = SelectLevel.GetNomberPack(nomberLevel);
		int starInLevel = Profile.GetStarInLevel(nomberLevel, nomberPack);
		// Only an improvement is stored, and the gain is added to both the pack total and the
		// player total. For example, a level that had 1 star and now earns 3 adds 2 to each.
		if (starInLevel < this.ratingHowMuchRating)
		{
			Profile.SetStarInPack(nomberLevel, this.ratingHowMuchRating, nomberPack);
			int amountStarsInPack = Profile.GetAmountStarsInPack(nomberLevel, nomberPack);
			Profile.SetAmountStarsInPack(nomberLevel, amountStarsInPack + (this.ratingHowMuchRating - starInLevel), nomberPack);
			Profile.StarsAmountPlayer += this.ratingHowMuchRating - starInLevel;
		}
		Profile.SetLevelOpenInPack(nomberLevel + 1, true, nomberPack);
		this.BossState(nomberLevel, nomberPack);
	}

	private void BossState(int level, int pack)
	{
		this.bossStateActive = true;
		// The level's stars are subtracted here so that each star landing in `ShowingLevelRating`
		// counts the number back up by one.
		this.bossState = Profile.GetAmountStarsInPack(level, pack) - this.ratingHowMuchRating;
		this.bossStateTic.SetNumber(this.bossState);
		level = SelectLevel.LastLevel(pack);
		// The later checks override the earlier ones. A last level of 15 gives 20, 30 gives 40,
		// and 50 (if below `END_LEVEL`) gives `END_LEVEL`.
		int nextBossLevel = 0;
		if (level < SelectLevel.END_LEVEL)
		{
			nextBossLevel = SelectLevel.END_LEVEL;
		}
		if (level <= 40)
		{
			nextBossLevel = 40;
		}
		if (level <= 20)
		{
			nextBossLevel = 20;
		}
		this.bossStateTo.SetNumber(SelectLevel.GetLevelCost(nextBossLevel));
		// When the last level equals `END_LEVEL`, there is no further target, so both counters are
		// cleared and the element is hidden. This also stops the per-star increments.
		if (level == SelectLevel.END_LEVEL)
		{
			this.bossStateActive = false;
			this.bossStateTic.Reset();
			this.bossStateTo.Reset();
			this.bossStateElement.renderer.enabled = false;
		}
	}

	private void StaticUpdate()
	{
		// Each star is moved 5 units back from its stored z, giving `ShowingLevelRating` a
		// distance to slide in over.
		for (int i = 0; i < 3; i++)
		{
			this.positionToZ[i] = this.LevelRating[i].localPosition.z;
			this.LevelRating[i].localPosition -= new Vector3(0f, 0f, 5f);
		}
		this.ratingHowMuchRating = 1;
		bool hasEnergy = false;
		// Both stats are rounded to whole percentages. When the level has no energy points, energy
		// counts as 100%.
		int sheepPercent = Mathf.RoundToInt((float)GlobalBase.instance.SheepCountFinishh / GlobalBase.instance.SheepsCount * 100f);
		int energyPercent = 100;
		if (GlobalBase.instance.EnergyPointsAmount > 0)
		{
			energyPercent = Mathf.RoundToInt((float)GlobalBase.instance.EnergyPointsAmountTake / GlobalBase.instance.EnergyPointsAmount * 100f);
			hasEnergy = true;
		}
		int totalPercent = sheepPercent + energyPercent;
		// The sum decides the stars. For example, 80% sheep + 70% energy = 150 gives 2 stars. Only
		// 100 + 100 = 200 gives 3.
		if (totalPercent >= 150)
		{
			this.ratingHowMuchRating = 2;
		}
		if (totalPercent == 200)
		{
			this.ratingHowMuchRating = 3;
		}
		this.statSheep.SetNumber(sheepPercent);
		if (hasEnergy)
		{
			this.statEnergy.SetNumber(energyPercent);
		}
		else
		{
			// Without energy stats the energy panel is hidden, and the sheep panel's x and y are
			// set to 0, keeping its z.
			this.statEnergyPanel.renderer.enabled = false;
			this.statSheepPanel.localPosition = new Vector3(0f, 0f, this.statSheepPanel.localPosition.z);
		}
	}

	protected override void Update()
	{
		base.Update();
		if (this.ratingStartStatic > 0f)
		{
			this.ratingStartStatic -= ControllerGamePause.deltaTime;
		}
		if (this.ratingStartStatic <= 0f && this.ratingShowRating < this.ratingHowMuchRating)
		{
			this.ratingSowRatingTime += ControllerGamePause.deltaTime;
			if (this.ratingSowRatingTime >= 0.5f)
			{
				this.ratingSowRatingTime = 0f;
				// Marks the next star for display and advances the index. The outer condition
				// stops the index at `ratingHowMuchRating`.
				this.levelRatingShow[this.ratingShowRating++] = true;
			}
		}
		this.ShowingLevelRating();
		this.DoShaking();
		this.Scores();
	}

	private void Scores()
	{
		// Easing runs only once the panel has nearly finished moving. It stops when the rounded
		// eased value matches the score. Each frame the value closes `deltaTime*4` of the
		// remaining gap.
		if (base.GetPanelMoveY < 0.5f && ControllerScores.Scores != Mathf.RoundToInt(this.ScoreAddSlow))
		{
			this.ScoreAddSlow = Mathf.Lerp(this.ScoreAddSlow, ControllerScores.Scores, ControllerGamePause.deltaTime * 4f);
			this.scoreLine.SetNumber(Mathf.RoundToInt(this.ScoreAddSlow));
			ControllerTime.DecSecond();
		}
	}

	private void DoShaking()
	{
		if (this.shaking)
		{
			// The offset starts at 0.5 and decays at 5 units per second, so a shake lasts about
			// 0.1 s.
			this.shakingTo -= 5f * ControllerGamePause.deltaTime;
			if (this.shakingTo < 0f)
			{
				this.shakingTo = 0f;
				this.shaking = false;
			}
			this._transform.localPosition = new Vector3(this._transform.localPosition.x, this._transform.localPosition.y, this.shakingZ + this.shakingTo);
		}
	}

	/// <summary>
	/// Any assignment restarts the shake; the assigned value is ignored.
	/// </summary>
	private bool Shaking
	{
		set
		{
			this.shakingTo = 0.5f;
			this.shaking = true;
		}
	}

	private void ShowingLevelRating()
	{
		for (int i = 0; i < 3; i++)
		{
			if (this.levelRatingShow[i])
			{
				if (this.LevelRating[i].localPosition.z < this.positionToZ[i])
				{
					if (!this.LevelRating[i].renderer.enabled)
					{
						this.LevelRating[i].renderer.enabled = true;
					}
					// Stars move at 30 units per second, so the 5-unit push-back takes about 1/6
					// s. On overshoot the star is snapped exactly to its rest z.
					this.LevelRating[i].localPosition += new Vector3(0f, 0f, 30f * ControllerGamePause.deltaTime);
					if (this.LevelRating[i].localPosition.z > this.positionToZ[i])
					{
						if (this.bossStateActive)
						{
							this.bossStateTic.SetNumber(++this.bossState);
						}
						Sound.Play(ControllerAudio.thisLink.clipRating, 0f);
						this.Shaking = true;
						this.LevelRating[i].localPosition = new Vector3(this.LevelRating[i].localPosition.x, this.LevelRating[i].localPosition.y, this.positionToZ[i]);
					}
				}
			}
		}
	}

	private void ButtomNextLevel(object obj)
	{
		ControllerScenes.LevelNext();
	}

	public new static Panel Add()
	{
		return Panel.LoadPanel("Prefabs/GUI/Panels/PanelLevelCompleted");
	}
}
