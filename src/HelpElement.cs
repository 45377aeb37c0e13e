/*
 * Drives one tutorial hint. ActivateHelp(true) shows the hint's renderers, can start a help
 * panel's fade-in, and enables Update, which fades the arrow to alpha 0.5 and checks the
 * conditions that hide or end the hint. These conditions read the map cell under the hint or scan
 * for a character at endSheepIn. Deactivating fades the arrow out and then hides every child
 * renderer.
 */
using UnityEngine;

public class HelpElement : MonoBehaviour 
{
	public Vector3 endSheepIn;
	public bool endNoArrowIn = false;
	public MoveTo endArrowOn = MoveTo.zero;
	public MoveTo hideArrowOn = MoveTo.zero;
	public bool hideArrow = false;
	public Transform arrow = null;
	public HelpPanel showHelpPanel = null;
	public HelpPanel hideHelpPanel = null;
	private Transform _transform = null;
	private bool end = false;
	private bool activateHelp = false;
	private bool show = false;
	private bool start = false;
	private float alpha = 0;
	private int x = 0;
	private int z = 0;
	private Material arrowMat = null;
	
	// Use this for initialization
	void Awake()
	{
		useGUILayout = false;
	}
	void Start () 
	{
		this._transform = transform;
		this.arrowMat = this.arrow.renderer.material;
		// Map cells use whole coordinates, so a hint at x 3.4, z 7.6 reads cell (3, 8).
		this.x = Mathf.RoundToInt(this._transform.position.x);
		this.z = Mathf.RoundToInt(this._transform.position.z);
		
		Show = false;
	}
	// Update is called once per frame
	void Update () 
	{
		if(this.start)
		{
			if(!this.end)
			{
				// Only hides the hint; unlike the checks below, it leaves end false so checking
				// continues.
				if(this.hideArrowOn != MoveTo.zero && this.Show && Map.instance.Data(x,z) != null && Map.instance.Data(x,z).TagUnit == UnitTag.ArrowPlayer)
				{
					this.ActivateHelp = false;
				}
				if(this.endArrowOn != MoveTo.zero && Map.instance.Data(x,z) != null && Map.instance.Data(x,z).TagUnit == UnitTag.ArrowPlayer)
				{
					this.ActivateHelp = false;
					this.end = true;
				}

				if(this.endSheepIn != Vector3.zero)
				{
					// A character within 0.5 of endSheepIn ends the hint.
					Character cha = MyCollision.Scan(endSheepIn, 0.5f);
					if(cha != null)
					{
						this.ActivateHelp = false;
						this.end = true;
					}
				}

				if(this.endNoArrowIn && Map.instance.Data(x,z) == null)
				{
					this.ActivateHelp = false;
					this.end = true;
				}
			}
			
			AlphaShow();
		}
	}
	private void AlphaShow()
	{
		if(ActivateHelp)
		{
			if(this.alpha < 0.5f)
			{
				this.alpha+=Time.deltaTime /2f;
				this.alpha = this.alpha > 0.5f? 0.5f : this.alpha;
				this.SetAlphaArrow = this.alpha;
			}
		}
		else
		{
			if(this.alpha > 0)
			{
				this.alpha-=Time.deltaTime /2f;
				if(this.alpha <= 0)
				{
					this.alpha = 0;
					this.Show = false;
				}
				this.SetAlphaArrow = this.alpha;
			}
		}
	}
	
	protected float SetAlphaArrow
	{
		set
		{
			this.arrowMat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, value));
		}
	}
	
	
	public bool ActivateHelp
	{
		set
		{
			this.SetAlphaArrow = this.alpha;
			if(value && this.showHelpPanel != null)
			{
				this.showHelpPanel.ShowFX = true;
			}
			
			if(!value && this.hideHelpPanel != null)
			{
				this.hideHelpPanel.ShowFX = false;
			}
			
			this.activateHelp = value;
			
			if(value)
			{
				this.Show = value;
				// Deactivating does not clear start, so Update keeps calling AlphaShow and the
				// arrow fades out.
				this.start = value;
			}
		}
		get
		{
			return this.activateHelp;
		}
	}
	
	bool Show 
	{
		get
		{
			return this.show;
		}
		set
		{
			this.show = value;
			
			Renderer[] rens = GetComponentsInChildren<Renderer>();
			foreach(Renderer ren in rens)
			{
				ren.enabled = value;
			}
			
			// Applied after the loop so that, with hideArrow, the arrow stays hidden even while
			// the rest is shown.
			if(this.hideArrow)
			{
				this.arrow.renderer.enabled = false;
			}
		}
	}
	
	public bool IsEnd()
	{
		return this.end;
	}
}
