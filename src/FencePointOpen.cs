/*
 * Gate that opens or closes a fence at its grid cell on request. Open and Close only raise flags.
 * The next Update while the unit is active plays the sound and animation and removes or restores
 * the MapFence hidden-fence entry at that cell. Setting UnitActive sets or clears both the hidden
 * fence and the MapFloor cell directly.
 */
using UnityEngine;

public class FencePointOpen : MonoBehaviour, IUnit, IUnitMapShow {
	
	int x;
	int z;
	bool open;
	bool close;
	bool _show;
	bool _unitActive;
	Vector3 _startLocalScale;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		// The object is not moved to the grid here; x and z are rounded only for the map keys.
		Transform _transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		_startLocalScale = _transform.localScale;
		Map.instance.AddData(x, z, this);
	}
	
	void Update() {
		if (UnitActive) {
			// A request made while inactive stays pending and runs once the unit becomes active.
			if (open) {
				Sound.Play(ControllerAudio.thisLink.clipFenceOpen, 0.1f);
				open = false;
				animation.Play("open");
				MapFence.HideFenceDel(x, z);
			}
			// If both flags are set in one frame, open runs first and close second, so the fence
			// ends up set.
			if (close) {
				Sound.Play(ControllerAudio.thisLink.clipFenceOpen, 0.1f);
				close = false;
				animation.Play("close");
				MapFence.HideFenceSet(x, z);
			}
		}
	}
	
	public void Open() {
		open = true; 
	}
	
	public void Close() {
		close = true; 
	}
	
	// IUnit
	public UnitTag TagUnit { get { return UnitTag.FenceOpen; } }
	public GameObject Go { get { return gameObject; } }
	// IUnit
	public bool UnitActive { 
		get { return _unitActive; } 
		set { 
			_unitActive = value; 
			if (value) {
				MapFence.HideFenceSet(x, z);
				MapFloor.Set(new Vector3(x, 0, z), true);
			}
			else {
				MapFence.HideFenceDel(x, z);
				MapFloor.Set(new Vector3(x, 0, z), false);
			}
		} 
	}
	
	// IUnitMapShow
	public ShowFxTip GetFxTip { get { return ShowFxTip.Scale; } }
	/// <summary>
	/// Uses the First layer, while the floor tiles use FloorFance.
	/// </summary>
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.First; }}
	public bool Show { 
		get { return _show; } 
		set { 
			_show = value;
			Transform[] _ts = GetComponentsInChildren<Transform>();
			foreach(Transform _t in _ts) {
				if (_t.renderer != null) _t.renderer.enabled = value;
			}
		} 
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale; } }
	
}
