/*
 * Shows splash images before the menu. Start queues file loads for logo1.jpg to logo10.jpg found
 * in the Logo folder under the data path, skipping missing numbers. Each image stays for pause
 * seconds or until a key press. A switch darkens the screen through ControllerScenes, waits for
 * the fade to finish, swaps the texture and lifts the dark; after the last image, or when none are
 * found, the menu loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Logo : MonoBehaviour 
{
	private List<WWW> listLogo = new List<WWW>();
	private string patch = null;
	private string fileName = null;
	private int curentLogo = 0;
	private bool next = false;
	private bool loadLevel = false;
	private bool noLogo = false;
	public float pause = 3f;
	private float time = 0;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start() 
	{
		this.patch = Application.dataPath + "/Logo/";
		for(int i = 1; i < 11; i++)
		{
			fileName = "logo" + i + ".jpg";
			
			if(File.Exists(patch + fileName))
			{
				this.listLogo.Add(new WWW("file://" + this.patch + this.fileName));
			}
		}
		
		SetLogo();
		if(this.listLogo.Count == 0)
		{
			this.noLogo = true;
		}
	}
	
	void Update () 
	{
		if(this.noLogo)
		{
			// Cleared here, with loadLevel set, so the menu load is requested only once.
			ControllerScenes.LevelLoad(Scenes.Menu, false, true);
			this.noLogo = false;
			this.loadLevel = true;
		}
		
		if(!this.loadLevel)
		{
			SelectLogo();
		}
	}
	
	void SelectLogo()
	{
		if(!ControllerScenes.AlphaPlaying)
		{
			if(Input.anyKeyDown)
			{
				Next();
			}
			
			this.time+=Time.deltaTime;
			if(this.time >= this.pause)
			{
				this.time = 0;
				Next();
			}
		}
		
		if(this.next && !ControllerScenes.AlphaPlaying)
		{
			this.curentLogo++;
			if(this.curentLogo > this.listLogo.Count - 1)
			{
				ControllerScenes.LevelLoad(Scenes.Menu, false, true);
				this.loadLevel = true;
			}
			else
			{
				SetLogo();
				this.next = false;
				ControllerScenes.Dark = false;
			}
			
		}
	}
	
	void Next()
	{
		ControllerScenes.Dark = true;
		this.next = true;
		this.time = 0;
	}

	void SetLogo()
	{
		if(this.listLogo.Count - 1 >= this.curentLogo && this.listLogo[curentLogo] != null)
		{
			this.renderer.material.mainTexture = this.listLogo[curentLogo].texture;
		}
	}
}
