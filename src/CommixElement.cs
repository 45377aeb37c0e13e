/*
 * Animates one comic panel once ShowElement is set. Each frame it fades in from alpha 0 to 0.5
 * over about one second, moves by goTo per second for goToTime seconds and grows by scale per
 * second for scaleTime seconds. It also swaps between two meshes at random intervals and, with
 * endHide, fades back out after timeElement seconds.
 */
using UnityEngine;

public class CommixElement : MonoBehaviour
{
	public float frameTimeLoopTo;
	public float frameTimeLoopDo;
	public Mesh frame1;
	public Mesh frame2;
	public Vector3 goTo = Vector3.zero;
	public float goToTime = 0;
	public float scale = 0;
	public float scaleTime = 0;
	public float timeElement = 2f;
	public bool endHide = false;
	
	private Transform _transform;
	private MeshFilter _mesh;
	private float fTimeLoop = 0;
	private float fxAlpha = 0;
	private float timePlay = 0;
	private bool frameSelect = false;
	private bool startElement = false;
	private bool fxShow = false;
	private Material _material;
	
	
	void Awake()
	{
		useGUILayout = false;
	}
	void Start()
	{
		// Hides the renderer and keeps Update idle until Commix reveals this element.
		ShowElement = false;
		fTimeLoop = GetFrameTime;
		this._transform = this.transform;
		this._mesh = this.GetComponent<MeshFilter>();
		this._material = this.renderer.material;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(this.startElement)
		{
			
			FxShow();
			
			CiklGoTo();
			CiklFrame();
			CiklScale();
			CiklEndHide();
		}
	}
	void CiklScale()
	{
		if(scaleTime > 0)
		{
			this.scaleTime-=Time.deltaTime;
			this._transform.localScale+=new Vector3(this.scale, this.scale, this.scale)*Time.deltaTime;
		}
	}
	void CiklGoTo()
	{
		if(this.goToTime > 0)
		{
			this.goToTime-=Time.deltaTime;
			this._transform.position+=this.goTo*Time.deltaTime;
		}
	}
	
	void CiklFrame()
	{
		// Flipping is off while frameTimeLoopTo is zero or less; with 0.2 and 0.4 in the two
		// fields, each flip waits a new random time between them.
		if(frameTimeLoopTo > 0)
		{
			this.fTimeLoop-=Time.deltaTime;
			
			if(fTimeLoop <= 0)
			{
				this.frameSelect = !this.frameSelect;
				this.fTimeLoop = GetFrameTime;
				if(this.frameSelect)
				{
					this._mesh.mesh = this.frame2;
				}
				else
				{
					this._mesh.mesh = this.frame1;
				}
			}
		}
	}
	
	float GetFrameTime
	{
		get
		{
			return Random.Range(this.frameTimeLoopTo, this.frameTimeLoopDo);
		}
	}
	
	void FxShow()
	{
		if(this.fxShow)
		{
			// Rises half a unit per second, so alpha reaches the 0.5 cap after about one second.
			this.fxAlpha+=Time.deltaTime / 2;
			this.SetAlpha = this.fxAlpha;
			if(this.fxAlpha >= 0.5f)
			{
				this.fxShow = false;
			}
		}
	}
	
	void CiklEndHide()
	{
		this.timePlay+=Time.deltaTime;
		
		// timePlay counts from the first active frame; the fade-out clamps at 0 and clears endHide
		// so it only runs once.
		if(this.endHide && this.timePlay > this.timeElement)
		{
			this.fxAlpha-=Time.deltaTime/2;
			
			if(this.fxAlpha <= 0)
			{
				this.fxAlpha = 0;
				this.endHide = false;
			}
			
			this.SetAlpha = this.fxAlpha;
		}
	}
	
	float SetAlpha
	{
		set
		{
			this._material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, value));
		}
	}
	
	public bool ShowElement 
	{
		set
		{
			this.renderer.enabled = value;
			this.startElement = value;
			if(value)
			{
				this.SetAlpha = 0f;
				this.fxShow = true;
			}
		}
	}
}
