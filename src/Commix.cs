/*
 * Plays a comic scene before selected levels. IsCommix intercepts a level load, stores the level
 * number in static state and loads the matching comic scene. In that scene, Update reveals each
 * CommixElement in turn, waiting that element's timeElement before the next. NextScene then loads
 * the stored level, either when all elements are shown or when a key is pressed.
 */
using UnityEngine;

public class Commix : MonoBehaviour 
{
	/// <summary>
	/// Levels that have a comic before them; position i maps to comic scene i+1, so "level_10"
	/// (index 2) loads "Commix_3".
	/// </summary>
	private static int[] listCommixInLevel = new int[]{1,5,10,13,20,35};
	public CommixElement[] elements;
	public float pauseToStart;
	private static int nomberLevel = 0;
	private int id = 0;
	private float pauseToNext = 0;
	private bool end = false;
	private float skipeCommixTime = 3f;
	private bool positionMusic = false;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Update () 
	{
		if(!this.positionMusic)
		{
			this.positionMusic = true;
			Music.SetTime = 5f;
		}
		if(!this.end)
		{
			// Key presses can only skip the comic after the first three seconds.
			if(skipeCommixTime > 0)
			{
				skipeCommixTime-=Time.deltaTime;
			}
			else
			{
				if(Input.anyKeyDown)
				{
					NextScene();
				}
			}
			
			if(this.pauseToStart > 0)
			{
				this.pauseToStart -= Time.deltaTime;
			}
			else
			{
				DoShowElements();
			}
		}
	}
	
	void DoShowElements()
	{
		if(this.pauseToNext <= 0)
		{
			if(this.id < this.elements.Length)
			{
				this.pauseToNext = this.elements[this.id].timeElement;
				this.elements[this.id].ShowElement = true;
				this.id++;
			}
			else
			{
				this.NextScene();
			}
		}
		else
		{
			this.pauseToNext -= Time.deltaTime;
		}
	}
	
	void NextScene()
	{
		this.end = true;
		ControllerScenes.LevelLoad(Scenes.Level(Commix.nomberLevel), true, true, true);
	}
	
	public static bool IsCommix(string nameLoadLevel)
	{
		for(int i = 0; i < listCommixInLevel.Length; i++)
		{
			
			if(nameLoadLevel == Scenes.Level(listCommixInLevel[i]))
			{
				Commix.nomberLevel = listCommixInLevel[i];
				ControllerScenes.LevelLoad(Scenes.Commix(i+1), true, true, true);
				return true;
			}
		}
		return false;
	}
}
