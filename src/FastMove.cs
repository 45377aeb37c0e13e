/*
 * Speed tile for sheep. When an active tile is touched by a CharacterSheep, it turns the sheep
 * toward the tile's facing in the same way ArrowTo1 does, then calls FastMove with secondMove and
 * speed. Start snaps the tile to whole x and z and registers it in Map and in CharacterBoss's
 * destruction list. The UnitActive setter mirrors the active state into MapFloor at that cell, and
 * Destruction clears the cell before destroying the object.
 */
using UnityEngine;

public class FastMove : MonoBehaviour, IBossDestructions, IUnit, IUnitAction, IUnitMapShow {
	
	int x;
	int z;
	
	/// <summary>
	/// Passed unchanged to CharacterSheep.FastMove, together with speed.
	/// </summary>
	public float secondMove = 1f;
	public float speed = 3f;
	public UnitTag TagUnit { get { return UnitTag.FastMove; } }
	Transform _transform;
	bool _unitActive;
	bool _show;
	Vector3 _startLocalScale;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		_transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(x, _transform.position.y, z);
		
		_startLocalScale = _transform.localScale;
		
		Map.instance.AddData(x, z, this);
		
		CharacterBoss.AddListDestructions(this);
	}
	
	public void UnitAction(MonoBehaviour _mb) {
		// Only a CharacterSheep is affected; any other mover gets nothing from this tile.
		CharacterSheep character = _mb as CharacterSheep;
		if (character != null && UnitActive) {
			MoveTo moveTo = MoveTo.zero;
			// 0 - FORWARD
			// 90 - RIGHT
			// 180 - BACK
			// 270 - LEFT
			int transfEA = Mathf.RoundToInt(_transform.eulerAngles.y);
			// Angles other than 0, 90, 180 and 270 leave moveTo at MoveTo.zero.
			if (transfEA == 0) moveTo = MoveTo.up;
			if (transfEA == 90) moveTo = MoveTo.right;
			if (transfEA == 180) moveTo = MoveTo.down;
			if (transfEA == 270) moveTo = MoveTo.left;
			
			if (character.Direction != moveTo) {
				if (!MapFence.FenceIs(character.RetX, character.RetZ, moveTo)) {
					character.Direction = moveTo;
				}
			}
			// FastMove is called even when a fence blocks the turn or the heading already matched,
			// so the sheep keeps its heading but still gains speed.
			character.FastMove(secondMove, speed);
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
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.FloorFance; }}
	public bool Show { 
		get { return _show; } 
		set { 
			_show = value;
			// Renderers on the root and every child are toggled together.
			Transform[] _ts = GetComponentsInChildren<Transform>();
			foreach(Transform _t in _ts) {
				if (_t.renderer != null) _t.renderer.enabled = value;
			}
		} 
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale; } }
	
	public void Destruction() {
		UnitActive = false;
		Destroy(gameObject);
	}
	public Transform TransformUnit { get { return _transform; } }
	
}
