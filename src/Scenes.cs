/*
 * Builds and parses scene names: levels are "level_" plus their number and comics are "Commix_"
 * plus theirs.
 */
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Zero means no demo limit; SelectLevel sends levels above a non-zero value to the nag screen.
	/// </summary>
	public static int LEVELDEMO = 0;
	public static string Menu = "Menu";
	public static string SelectLevel = "SelectLevel";
	public static string FinishGame = "FinishGame";
	public static string FinishGameLevel = "FinishGameLevel";
	public static string NagScreen = "Nagscreen";
	
	public static string Level(int nomber)
	{
		return "level_" + nomber;
	}
	
	public static string Commix(int nomber)
	{
		return "Commix_" + nomber;
	}
	
	public static string NextLevel(string name)
	{
		return "level_" + (Scenes.GetNomberLevel(name)+1);
	}
	
	/// <summary>
	/// Reads every character after the six-character "level_" prefix, so "level_12" gives 12 and
	/// NextLevel gives "level_13"; names not starting with "level" give 0.
	/// </summary>
	public static int GetNomberLevel(string name)
	{
		string nomber = string.Empty;
		if(!name.StartsWith("level"))
		{
			return 0;
		}
		for(int i = 6; i < name.Length; i++)
		{
			nomber += name[i];
		}
		
		return int.Parse(nomber);
	}
	
	public static int GetNomberLevel()
	{
		string nomber = string.Empty;
		string name = Application.loadedLevelName;
		
		for(int i = 6; i < name.Length; i++)
		{
			nomber += name[i];
		}
		
		return int.Parse(nomber);
	}
	
	public static string GetTextNomberLevel
	{
		get
		{
			string nomber = string.Empty;
			
			
			int level = Scenes.GetNomberLevel(Application.loadedLevelName);
			
			// Pads to three digits: 7 becomes "007" and 42 becomes "042", because each later check
			// overrides the one before it.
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
			
			return nomber;
		}
	}
}
