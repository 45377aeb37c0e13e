/*
 * Floor arrow tile that turns a character standing on it toward the direction the tile faces.
 * Start snaps the object to whole-number x and z and registers it in Map at that cell. UnitAction
 * runs only while the unit is active. It reads the tile's y rotation, maps it to one of four
 * directions, and sets that direction on the character unless MapFence reports a fence that way
 * from the character's cell.
 */
using UnityEngine;

public class ArrowTo1 : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow {
	
	public UnitTag TagUnit { get { return UnitTag.ArrowTo1; } }
	Transform _transform;
	
	bool _unitActive;
	bool _show;
	Vector3 _startLocalScale;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		_transform = transform;
		// Rounding x and z makes the position match the cell key passed to AddData.
		_transform.position = new Vector3(Mathf.RoundToInt(_transform.position.x), _transform.position.y, Mathf.RoundToInt(_transform.position.z));
		// Kept for IUnitMapShow and read back through StartLocalScale.
		_startLocalScale = _transform.localScale;
		Map.instance.AddData(Mathf.RoundToInt(_transform.position.x), Mathf.RoundToInt(_transform.position.z), this);
	}
	
	public void UnitAction(MonoBehaviour _mb) {
		Character character = _mb as Character;
		if (character != null && UnitActive) {
			MoveTo moveTo = MoveTo.zero;
			// 0 - FORWARD
			// 90 - RIGHT
			// 180 - BACK
			// 270 - LEFT
			int transfEA = Mathf.RoundToInt(_transform.eulerAngles.y);
			// Rounding absorbs float noise, so 89.9998 becomes 90. Any angle other than 0, 90, 180
			// or 270 leaves moveTo at MoveTo.zero.
			if (transfEA == 0) moveTo = MoveTo.up;
			if (transfEA == 90) moveTo = MoveTo.right;
			if (transfEA == 180) moveTo = MoveTo.down;
			if (transfEA == 270) moveTo = MoveTo.left;
			
			// The fence lookup is skipped when the character already moves this way.
			if (character.Direction != moveTo) {
				if (!MapFence.FenceIs(character.RetX, character.RetZ, moveTo)) {
					character.Direction = moveTo;
				}
			}
		}
	}
	
	// IUnit
	public GameObject Go { get { return gameObject; } }
	// IUnit
	public bool UnitActive { 
		get { return _unitActive; } 
		set { 
			_unitActive = value; 
		} 
	}
	
	// IUnitMapShow
	public ShowFxTip GetFxTip { get { return ShowFxTip.Scale; } }
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.FloorFance; }}
	public bool Show { 
		get { return _show; } 
		set { 
			// Only this object's own renderer is toggled, not any children.
			_show = value; renderer.enabled = value; 
		} 
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale;} }
	
}
