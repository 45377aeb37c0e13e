/*
 * A full-screen black overlay whose tint alpha fades toward a target set through the static
 * SetAlpha, at 1.5 per second of pause-aware time. The target and the running flag are static, so
 * one setter drives whichever instance is updating. The renderer is on while fading and goes off
 * once the alpha reaches zero.
 */
using UnityEngine;

public class PanelBlackBack : MonoBehaviour
{	
	private const string NAME_COLOR = "_TintColor";
	private const float ALPHA_SPEED = 1.5f;
	
	private float alpha = 0;
	
	private static bool playAlpha = false;
	private static float alphaTo, alphaTic = 0;
	
	private Renderer _renderer;
	private Material _renMat;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start ()
	{
		_renderer = renderer;
		_renMat = _renderer.material;
		playAlpha = false;
		Alpha = alphaTic = 0;
		_renderer.enabled = false;
	}
	
	void Update ()
	{
		PlayAlpha();
	}
	
	public void PlayAlpha()
	{
		if(playAlpha)
		{
			_renderer.enabled = true;
			if(Alpha < alphaTo) Alpha += ALPHA_SPEED * ControllerGamePause.deltaTime;
			else Alpha -= ALPHA_SPEED * ControllerGamePause.deltaTime;
			
			// Stops within 0.05 of the target and snaps to it, so fading from 0 to 0.5 takes about
			// 0.3 seconds.
			if(GlobalBase.Distance(Alpha, alphaTo) < 0.05f)
			{
				playAlpha = false;
				Alpha = alphaTo;
				if(alphaTo == 0) _renderer.enabled = false;
			}
			alphaTic = Alpha;
		}
	}
	
	private float Alpha
	{
		get{return alpha;}
		set
		{
			_renMat.SetColor(NAME_COLOR, new Color(0,0,0,value));
			alpha = value;
		}
		
	}
	
	public static float SetAlpha
	{
		get {return alphaTic;}
		set 
		{
			playAlpha = true;
			alphaTo = value;
		}
	}
}
