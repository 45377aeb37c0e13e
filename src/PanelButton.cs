/*
 * A clickable 3D button. On click it plays a sound and raises Click_Buttom, unless the button is
 * blocked or has no handler, and then stretches briefly along Y. Update reapplies the blocked look
 * every frame, either by hiding the renderer or by dimming the _TintColor alpha, so a change to
 * blocked shows on the next frame.
 */
using UnityEngine;

public class PanelButton: MonoBehaviour
{
	public event MyEventHandler Click_Buttom;
	
	public enum EffectClick { None, ScaleY};
	public EffectClick effectClick = EffectClick.ScaleY;
	
	public enum EffectBlocked { None, Hide, Alpha};
	
	public int ID;
	public bool blocked;
	protected bool clickFX = false;
	public EffectBlocked blockedEffect = EffectBlocked.None;
	
	private bool scaleEnd = false;
	private float size;
	
	protected Transform _transform;
	private Vector3 _vec3;
	
	protected virtual void Awake () 
	{
		useGUILayout = false;
		_transform = transform;
	}
	
	protected virtual void Start () 
	{
		// The base scale is captured once, and the stretch is always applied on top of it, so the
		// button returns to this scale afterwards.
		_vec3 = _transform.localScale;
		Blocked();
	}
	
	protected virtual void Update () 
	{		
		if(effectClick == EffectClick.ScaleY) Scaling();
		Blocked();
	}

	
	private void Blocked()
	{
		if(blockedEffect == EffectBlocked.Hide)
		{
			if(blocked && renderer.enabled) renderer.enabled = false;
			if(!blocked && !renderer.enabled) renderer.enabled = true;
		}
		
		if(blockedEffect == EffectBlocked.Alpha)
		{
			float alpha = renderer.material.GetColor("_TintColor").a;
			// The 0.5 thresholds make each tint change happen only when the state flips, not every
			// frame.
			if(blocked && alpha >= 0.5f)
			renderer.material.SetColor ("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.25f));
			if(!blocked && alpha <= 0.5f)
			renderer.material.SetColor ("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		}
	}
	
	private void Scaling()
	{
		if(clickFX)
		{
			if(!scaleEnd)
			{
				// The stretch grows at 2 per second until it passes 0.3, then shrinks at 5 per
				// second back to zero, so a click lasts about 0.15 + 0.06 seconds.
				size += 2 * ControllerGamePause.deltaTime;
				if(size > 0.3f) scaleEnd=true;
			}
			else
			{
				size -= 5 * ControllerGamePause.deltaTime;
				if(size <= 0)
				{
					scaleEnd=clickFX=false;
					size = 0;
				}
			}
			_transform.localScale = new Vector3(_vec3.x, _vec3.y + size, _vec3.z);
		}
	}
	
	protected virtual void OnMouseDown()
	{
		if (!blocked)
		if (Click_Buttom != null)
		{
			Sound.Play(ControllerAudio.thisLink.clipClickButton);
			Click_Buttom(this);
			clickFX = true;
		}
	}
}
