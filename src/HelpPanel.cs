/*
 * Fades a help panel's child renderers in and out. ShowFX(true) enables them, and Update raises
 * alpha at 0.5 per second up to 0.5. ShowFX(false) lowers alpha and, once it reaches 0, disables
 * them again.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour 
{
	private float alpha = 0;
	private bool show = false;
	public bool startShow;
	
	void Awake()
	{
		useGUILayout = false;
	}
	void Start () 
	{
		// Starts hidden; startShow begins the fade-in right away.
		Show = false;
		
		if(this.startShow)
		{
			ShowFX = true;
		}
	}
	void Update () 
	{
		if(this.show )
		{
			if(this.alpha < 0.5f)
			{
				this.alpha+=Time.deltaTime /2f;
				this.alpha = this.alpha > 0.5f? 0.5f : this.alpha;
				this.Alpha = this.alpha;
			}
		}
		else
		{
			if(this.alpha > 0)
			{
				this.alpha-=Time.deltaTime /2f;
				if(this.alpha <= 0)
				{
					this.alpha = 0f;
					this.Show = false;
				}
				this.Alpha = alpha;
			}
		}
	}
	
	float Alpha
	{
		set
		{
			Renderer[] rens = GetComponentsInChildren<Renderer>();
			foreach(Renderer ren in rens)
			{
				ren.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, value));
			}
		}
	}
	
	public bool ShowFX
	{
		set
		{
			this.show = value;
			// Reapplies the current alpha so a newly enabled panel starts from where the last fade
			// left off.
			this.Alpha = this.alpha;
			if(value)
			{
				this.Show = value;
			}
		}
	}
	
	public bool Show
	{
		set
		{
			Renderer[] rens = GetComponentsInChildren<Renderer>();
			foreach(Renderer ren in rens)
			{
				ren.enabled = value;
			}
		}
	}
}
