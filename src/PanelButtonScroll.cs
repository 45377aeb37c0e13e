/*
 * A horizontal scroll handle built on PanelButton. Pressing it starts a drag that, every frame
 * until the mouse button is released, nudges the handle toward the mouse's screen x and fires
 * Scroll_Buttom; the drag runs only while that event has a handler. The handle stays between
 * startPos and startPos minus SizeScroll, and GetScrollLevel and SetScrollLevel map that range to
 * 0..1.
 */
using UnityEngine;

public class PanelButtonScroll: PanelButton
{
	public float SizeScroll=1;
	public event MyEventHandler Scroll_Buttom;
	
	private float move = 0;
	private bool moveClick = false;
	private float startPos;
	private float dist;
	
	protected override void Awake () 
	{
		base.Awake();
		// The rest position is recorded in Awake, before anything can move the handle; it is the
		// level-0 end of the range.
		startPos = _transform.localPosition.x;
	}
	
	protected override void Start () 
	{
		base.Start();
		// dist is the handle's distance from the camera minus the near plane. It is used as the
		// depth along the mouse ray.
		dist = GlobalBase.Distance(_transform.position, Camera.mainCamera.transform.position) - Camera.mainCamera.near;
	}
	
	protected override void Update () 
	{
		base.Update();
		Moving();
	}
	
	protected override void OnMouseDown()
	{
		if (!blocked)
		{
			clickFX = true;
			moveClick = true;
			Sound.Play(ControllerAudio.thisLink.clipClickButton);
		}
	}
	
	private void Moving()
	{
		if(moveClick && Scroll_Buttom != null)
		{
			Scroll_Buttom(this);
			
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			Vector3 mouseV3 = ray.GetPoint(dist);
			
			Vector3 mouseScreenV3 = Camera.mainCamera.WorldToScreenPoint(mouseV3);
			Vector3 scrollBarV3 = Camera.mainCamera.WorldToScreenPoint(_transform.position);
			
			// The step is the screen gap in pixels divided by 1000, so a 200-pixel gap moves the
			// handle 0.2 local units this frame, and the steps shrink as it closes in.
			float calculDist = GlobalBase.Distance(mouseScreenV3.x, scrollBarV3.x)/1000;
			
			// Here local x runs opposite to screen x, so a mouse to the left raises local x,
			// capped at startPos.
			if(mouseScreenV3.x < scrollBarV3.x)
			{
				_transform.localPosition += new Vector3(calculDist, 0, 0);
			
				if(_transform.localPosition.x > startPos)
				{
					_transform.localPosition = new Vector3(startPos, 
					_transform.localPosition.y, _transform.localPosition.z);				
				}
			}
			
			if(mouseScreenV3.x > scrollBarV3.x)
			{
				 _transform.localPosition -= new Vector3(calculDist, 0, 0);
				
				if(_transform.localPosition.x < startPos - SizeScroll)
				{
					_transform.localPosition = new Vector3(startPos - SizeScroll, 
					_transform.localPosition.y, _transform.localPosition.z);				
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				moveClick = false;
			}
		}
	}
	
	public float GetScrollLevel
	{
		get
		{
			// For example, startPos 0, SizeScroll 2 and x = -0.5 give a level of 0.25.
			return (startPos - _transform.localPosition.x) / SizeScroll;
		}
	}
	
	public float SetScrollLevel
	{
		set
		{
			// The value is clamped to 0..1, so the handle always lands inside the drag range.
			float li = value;if(li > 1) li = 1;	if(li < 0) li = 0;
			float posX = startPos - SizeScroll * li;
			
			_transform.localPosition = new Vector3(posX, 
			_transform.localPosition.y, _transform.localPosition.z);
		}
	}
}
