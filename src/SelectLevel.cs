/*
 * Level selection screen with a carousel of nine level buttons centred on ticLevel. Start builds
 * the fixed level-type table, centres on the last open level and calls UpdateLevels, which redraws
 * each slot from the profile's open flags and star counts. The arrow buttons shift ticLevel and
 * redraw. Starting a level passes the demo limit check and Commix.IsCommix first.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
	public const int END_LEVEL = 61;
	public PanelButton[] listButtoms;
	public PanelButton[] listLevelBut;
	public Transform[] listLevelRating;
	public My3DGuiLineNumbers cifNomberLevel = null;
	public My3DGuiLineNumbers cifRating = null;
	public My3DGuiLineNumbers cifBossCost = null;
	public My3DGuiLineNumbers cifBossTicRating = null;
	public Mesh[] meshTipLevel;
	public Mesh[] meshBossLevel;
	public Mesh[] meshEnergy;
	private int pack = 1;
	private int ticLevel = 0;
	private int lastLevel = 0;
	/// <summary>
	/// Upper level bounds per pack; GetNomberPack counts the entries at or above a level, so level
	/// 5 gives 1.
	/// </summary>
	public static int[] LevelInPack = new int[2]{0,61};
	private enum TipLevel{Normal, Move, Teleport, TimeFence, Boss};
	private TipLevel[] tiplevel;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		this.CreateListTipLevel();
		
		// LastLevel returns the number of the last open level, so the carousel opens centred on
		// it.
		this.lastLevel = SelectLevel.LastLevel(this.pack);
		this.ticLevel = this.lastLevel;
		this.listButtoms[0].Click_Buttom += new MyEventHandler(ClickPlayLevel);
		this.listButtoms[1].Click_Buttom += new MyEventHandler(ClickBack);
		this.listButtoms[2].Click_Buttom += new MyEventHandler(ClickSelectPack);
		this.listButtoms[3].Click_Buttom += new MyEventHandler(ClickSelectPack);
		
		for(int i = 0; i < this.listLevelBut.Length; i++)
		{
			this.listLevelBut[i].Click_Buttom += new MyEventHandler(ClickOnLevel);
		}
		
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		}
		this.UpdateLevels();
	}
	
	void CreateListTipLevel()
	{
		this.tiplevel = new TipLevel[END_LEVEL];
		for(int i = 0; i < this.tiplevel.Length; i++)
		{
			this.tiplevel[i] = TipLevel.Normal;
		}
		// Indices are zero-based: index 19 is level 20, matching the costs in GetLevelCost.
		this.tiplevel[19] = TipLevel.Boss;
		this.tiplevel[39] = TipLevel.Boss;
		this.tiplevel[60] = TipLevel.Boss;
		
		this.tiplevel[22] = TipLevel.Move;
		this.tiplevel[25] = TipLevel.Move;
		this.tiplevel[28] = TipLevel.Move;

		this.tiplevel[29] = TipLevel.TimeFence;
		
		this.tiplevel[34] = TipLevel.Teleport;
		
		this.tiplevel[38] = TipLevel.TimeFence;
		
		this.tiplevel[42] = TipLevel.Teleport;
		
		this.tiplevel[44] = TipLevel.Move;
		
		this.tiplevel[47] = TipLevel.TimeFence;
		this.tiplevel[51] = TipLevel.TimeFence;
		this.tiplevel[54] = TipLevel.Move;
		this.tiplevel[56] = TipLevel.Move;
		this.tiplevel[58] = TipLevel.Move;
	
	}
	
	void ClickOnLevel(object obj)
	{
		// The level is the centred one plus the button's ID, so a button with ID -2 opens level 8
		// while level 10 is centred.
		int nomberLevel = this.ticLevel + ((PanelButton)obj).ID;
		
		if(Scenes.LEVELDEMO != 0 && nomberLevel > Scenes.LEVELDEMO)
		{
			Nagscreen.Go(false);
		}
		else
		{
			// IsCommix loads the comic itself and returns true, so the level is loaded here only
			// when no comic comes before it.
			if(!Commix.IsCommix(Scenes.Level(nomberLevel)))
			{
				ControllerScenes.LevelLoad(Scenes.Level(nomberLevel), true, true);
			}
		}
	}
	
	void ClickPlayLevel(object obj)
	{
		
		if(Scenes.LEVELDEMO != 0 && this.ticLevel > Scenes.LEVELDEMO)
		{
			Nagscreen.Go(false);
		}
		else
		{
			if(!Commix.IsCommix(Scenes.Level(this.ticLevel)))
			{
				ControllerScenes.LevelLoad(Scenes.Level(this.ticLevel), true, true);
			}
		}
	}
	
	void ClickBack(object obj)
	{
		ControllerScenes.LevelLoad(Scenes.Menu, false, false);
	}
	
	void ClickSelectPack(object obj)
	{
		// Both arrow buttons use this handler; their ID is the step, and the result is clamped to
		// 1 through 61.
		this.ticLevel +=((PanelButton)obj).ID;
		if(ticLevel < 1)
		{
			this.ticLevel = 1;
		}
		if(this.ticLevel > this.tiplevel.Length)
		{
			this.ticLevel = this.tiplevel.Length;
		}
		this.UpdateLevels();
	}
	
	void UpdateLevels()
	{
		this.listButtoms[2].blocked = false;
		this.listButtoms[3].blocked = false;
		
		if(this.ticLevel <= 1)
		{
			this.listButtoms[2].blocked = true;
		}
		if(this.ticLevel >= this.tiplevel.Length)
		{
			this.listButtoms[3].blocked = true;
		}
		
		listButtoms[0].blocked = false;
		
		cifRating.SetNumber(Profile.StarsAmountPlayer);
		this.SetNomberLevel(this.ticLevel);
		this.cifBossTicRating.Reset();
		this.cifBossCost.Reset();
		bool[] levelOpen = Profile.GetLevelOpenInPack(this.pack);
		int[] levelStars = Profile.GetStarsInPack(this.pack);
		
		// Slot n shows zero-based level index ticLevel-5+n, so slot 4 is the centred level; with
		// ticLevel 1, slots 0 to 3 fall below zero and are hidden.
		int point = this.ticLevel - 1;
		int cikl = point - 4;
		int n = 0;
		while(cikl <= point + 4 )
		{
			if(cikl >= 0 && cikl < this.tiplevel.Length)
			{
				this.listLevelBut[n].blocked = false;
				this.listLevelBut[n].renderer.enabled = true;
				this.listLevelRating[n].renderer.enabled = true;
				
				MeshFilter mesh = this.listLevelBut[n].GetComponent<MeshFilter>();
				
				
				// Mesh slots by type: 1 Normal, 2 Move, 3 Teleport, 4 TimeFence, and 0 for a
				// closed level.
				if(levelOpen[cikl])
				{
					if(this.tiplevel[cikl] == TipLevel.Normal)
					{
						mesh.mesh = this.meshTipLevel[1];
					}
					if(this.tiplevel[cikl] == TipLevel.Teleport)
					{
						mesh.mesh = this.meshTipLevel[3];
					}
					if(this.tiplevel[cikl] == TipLevel.Move)
					{
						mesh.mesh = this.meshTipLevel[2];
					}
					if(this.tiplevel[cikl] == TipLevel.TimeFence)
					{
						mesh.mesh = this.meshTipLevel[4];
					}
					if(this.tiplevel[cikl] == TipLevel.Boss)
					{
						this.TipLevelBoss(n, mesh, cikl, levelStars[cikl]);
					}
					
					MeshFilter meshRating = this.listLevelRating[n].GetComponent<MeshFilter>();
					// The star count indexes meshEnergy directly, so it must stay below that
					// array's length; for a boss, TipLevelBoss has already hidden this renderer.
					meshRating.mesh = this.meshEnergy[levelStars[cikl]];
				}
				else
				{
					if(n == 4)
					{
						this.listButtoms[0].blocked = true;
					}
					mesh.mesh = this.meshTipLevel[0];
					this.listLevelBut[n].blocked = true;
					this.listLevelRating[n].renderer.enabled = false;
				}
			}
			else
			{
				this.listLevelBut[n].blocked = true;
				this.listLevelRating[n].renderer.enabled = false;
				this.listLevelBut[n].renderer.enabled = false;
			}
			cikl++;
			n++;
		}
	}
	
	/// <summary>
	/// Picks a boss mesh: 0 when the boss has no stars and the player's total falls short of the
	/// cost, 1 when it has no stars and is affordable, 2 once it has stars. For the centred slot, a
	/// shortfall also blocks play and shows the total and the cost, e.g. 40 against 55 for level
	/// 20.
	/// </summary>
	void TipLevelBoss(int b,MeshFilter m, int level, int stars)
	{
		int totalStars = Profile.StarsAmountPlayer;
		if(stars == 0)
		{
			if(totalStars < SelectLevel.GetLevelCost(level+1))
			{
				this.listLevelBut[b].blocked = true;
				m.mesh = this.meshBossLevel[0];
				if(b == 4)
				{
					this.listButtoms[0].blocked = true;
					this.cifBossTicRating.SetNumber(totalStars);
					this.cifBossCost.SetNumber(SelectLevel.GetLevelCost(level+1));
				}
			}
			else
			{
				m.mesh = this.meshBossLevel[1];
			}
		}
		else
		{
			m.mesh = this.meshBossLevel[2];
		}
		this.listLevelRating[b].renderer.enabled = false;
	}
	
	/// <summary>
	/// Returns the index of the first closed level, which equals the number of the last open one;
	/// open flags T,T,F give 2, and all open gives the array length.
	/// </summary>
	public static int LastLevel(int nPack)
	{
		bool[] levelOpen = Profile.GetLevelOpenInPack(nPack);
		int last = 0;
		
		for(int i = 0; i < levelOpen.Length; i++)
		{
			last = i+1;
			if(!levelOpen[i])
			{
				return i;
			}
		}
		
		return last;
	}
	
	public static bool GetOpenLevel(int level)
	{
		int cost = SelectLevel.GetLevelCost(level);
		if(Profile.StarsAmountPlayer >= cost)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Star cost of boss levels 20, 40 and 61; every other level costs 0, so GetOpenLevel is true
	/// for them.
	/// </summary>
	public static int GetLevelCost(int level)
	{
		if(level == 20)
		{
			return 55;
		}
		else
		if(level == 40)
		{
			return 115;
		}
		else
		if(level == SelectLevel.END_LEVEL)
		{
			return 180;
		}  
		
		return 0;
		
	}
	
	public static int GetNomberPack(int level)
	{
		int pack = 0;
		foreach(int cur in SelectLevel.LevelInPack)
		{
			if(level <= cur)
			{
				pack++;
			}
		}
		
		return pack;
	}
	
	void SetNomberLevel(int level)
	{
		string nomber = string.Empty;
		
		if(level >= 100)
		{
			nomber = string.Empty + level;
		}
		
		if(level < 100)
		{
			nomber = "0" + level;
		}
		
		if(level < 10)
		{
			nomber = "00" + level;
		}
		
		this.cifNomberLevel.SetNumber(nomber);
	}
	

}
