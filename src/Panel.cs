/*
 * Base for menu panels that slide vertically in camera space. Start slides the panel from startY
 * to its placed height, and Hide slides it up toward y = 1 and then destroys it. Update drives
 * whichever slide is active using the pause-aware deltaTime. Close_PanelStartFx fires when hiding
 * begins, and Close_Panel fires just before destruction. LoadPanel instantiates a prefab under the
 * main camera and keeps the prefab's local offset.
 */
using UnityEngine;

public class Panel: MonoBehaviour
{	
	public event MyEventHandler Close_Panel;
	public event MyEventHandler Close_PanelStartFx;
	
	public float startY = -1.5f;
	public PanelButton[] listButtoms;
	public Transform [] panelElement;
	
	protected enum FXShowing { FxUp, FxHide };
	private FXShowing startFxShow, fxshow;
	private bool showing = false;
	private float moveToY;
	
	protected Transform _transform;
	
	void Awake () 
	{
		useGUILayout = false;
	}
	
	protected virtual void Start () 
	{
		_transform = transform;
		
		Show(startFxShow, startY, _transform.localPosition.y);
	}
	
	protected virtual void Update () 
	{
		Showing();
	}	
	
	void Showing()
	{
		if(showing)
		if(fxshow == FXShowing.FxUp) FxUp();
		if(showing)
		if(fxshow == FXShowing.FxHide) FxHide();
	}
	
	void FxUp()
	{
		// Eases by a fraction of the remaining gap each frame, so the slide never lands exactly
		// and the 0.005 threshold is what ends it.
		float move = Mathf.Lerp(_transform.localPosition.y, moveToY, 3 * ControllerGamePause.deltaTime);
		_transform.localPosition = new Vector3(_transform.localPosition.x, move,  _transform.localPosition.z);
		
		if(GlobalBase.Distance(_transform.localPosition.y, moveToY) < 0.005f)
		{
			showing = false;
		}
	}
	
	void FxHide()
	{
		// Hiding rises at a constant one unit per second without easing. It ends within 0.02 of
		// the target, which assumes the panel starts below 1.
		_transform.localPosition += new Vector3(0, ControllerGamePause.deltaTime, 0);
		if(GlobalBase.Distance(_transform.localPosition.y, moveToY) < 0.02f)
		{
			showing = false;
			Remove();
		}
	}
	
	protected float GetPanelMoveY
	{
		get { return GlobalBase.Distance(_transform.localPosition.y, moveToY); }
	}
	
	protected void Show(FXShowing fxshow, float moveToY)
	{
		Show(fxshow, _transform.localPosition.y, moveToY);
	}
	
	protected void Show(FXShowing fxshow, float moveStartY, float moveToY)
	{
		this.moveToY = moveToY;
		this.fxshow = fxshow;
		showing = true;
		// Snaps to the start height at once, and the per-frame step then moves the panel from
		// there.
		_transform.localPosition = new Vector3(_transform.localPosition.x, moveStartY,  _transform.localPosition.z);
	}
	
	protected void Hide()
	{
		if(Close_PanelStartFx != null)  Close_PanelStartFx(null);
		
		Show(FXShowing.FxHide, 1);
	}
	
	protected void Remove()
	{
		if(Close_Panel != null) Close_Panel(null);
		Destroy(gameObject);
	}
	
	protected bool BlockedAllButtom
	{
		set
		{
			foreach(PanelButton pb in listButtoms)
			{
				pb.blocked = value;
			}
		}
	}
	
	protected bool ShowingComleted
	{
		get{return !showing;}
	}
	
	protected static Panel LoadPanel(string pathToPrefab)
	{
		Transform camTransform = Camera.main.transform;
		
		if(camTransform != null)
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(pathToPrefab));
			
			Vector3 posLoadGo = go.transform.localPosition;
			Quaternion rotLoadGo = go.transform.localRotation;
			
			// Reparenting keeps the world pose, so the prefab's own local position and rotation
			// are reapplied to place it relative to the camera.
			go.transform.parent = camTransform;
			go.transform.localPosition = posLoadGo;
			go.transform.localRotation = rotLoadGo;
			
			return go.GetComponent<Panel>();
		}
		return null;
	}	
}
