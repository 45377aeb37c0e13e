/*
 * Single-use floor turret: the first contact by a Character while active fires one BlasterShot
 * from the turret's position, plays a sound and the "fire" animation, and it never fires again.
 * Start snaps it to whole x and z, registers it in Map, marks that MapFloor cell on and adds it to
 * CharacterBoss's destruction list. The UnitActive setter and Destruction keep that MapFloor cell
 * in step with the unit's state.
 */
using UnityEngine;

public class Blaster : MonoBehaviour, IBossDestructions, IUnit, IUnitAction, IUnitMapShow {
	
	int x;
	int z;
	
	public UnitTag TagUnit { get { return UnitTag.Blaster; } }
	bool shot;
	bool _show;
	Transform _transform;
	bool _unitActive;
	Vector3 _startLocalScale;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		_transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(x, _transform.position.y, z);
		Map.instance.AddData(x, z, this);
		// The cell is marked regardless of UnitActive; any later UnitActive write overrides it.
		MapFloor.Set(new Vector3(x, 0, z), true);
		
		_startLocalScale = _transform.localScale;
		
		CharacterBoss.AddListDestructions(this);
	}
	
	public void UnitAction(MonoBehaviour _mb) {
		Character character = _mb as Character;
		// shot latches after the first firing, so later contacts do nothing even while active.
		if (character != null && UnitActive && !shot) {
			shot = true;
			BlasterShot.Create(_transform.position);
			Sound.Play(ControllerAudio.thisLink.clipFenceOpen);
			animation.Play("fire");
		}
	}
	
	// IUnit
	public GameObject Go { get { return gameObject; } }
	// IUnit
	public bool UnitActive { 
		get { return _unitActive; } 
		set { 
			_unitActive = value; 
			MapFloor.Set(new Vector3(x, 0, z), value);
		} 
	}
	
	// IUnitMapShow
	public ShowFxTip GetFxTip { get { return ShowFxTip.Scale; } }
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.FloorFance;} }
	public bool Show { 
		get { return _show; } 
		set { 
			_show = value;
			// GetComponentsInChildren includes the root, so the root's renderer is toggled along
			// with every child's.
			Transform[] _ts = GetComponentsInChildren<Transform>();
			foreach(Transform _t in _ts) {
				if (_t.renderer != null) _t.renderer.enabled = value;
			}
		} 
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale; } }
	
	public void Destruction() {
		// Going through the UnitActive setter clears the MapFloor cell before the object is
		// destroyed.
		UnitActive = false;
		Destroy(gameObject);
	}
	public Transform TransformUnit { get { return _transform; } }
	
}
