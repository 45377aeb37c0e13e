/*
 * The plain board tile: shown by its MapBlock in the floor layer; while active its cell is floor
 * (MapFloor). A boss can destroy it.
 */
using UnityEngine;

public class Floor : MonoBehaviour, IBossDestructions, IUnitMapShow {
	Transform _transform;
	bool _unitActive;
	bool _show;
	Vector3 _startLocalScale;

	void Awake(){
		useGUILayout = false;
	}

	void Start(){
		_transform = transform;
		_startLocalScale = _transform.localScale;
		CharacterBoss.AddListDestructions(this);
	}

	#region IUnitMapShow
	public GameObject Go { get { return gameObject; } }
	public bool UnitActive {
		get { return _unitActive; }
		set {
			_unitActive = value;
			MapFloor.Set(_transform.position, value);
		}
	}
	public ShowFxTip GetFxTip { get { return ShowFxTip.ScaleOnlyZ; } }
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.FloorFance; } }
	public bool Show {
		get { return _show; }
		set {
			_show = value;
			renderer.enabled = value;
		}
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale; } }
	#endregion

	#region IBossDestructions
	public void Destruction(){
		UnitActive = false;
		Destroy(gameObject);
	}
	public Transform TransformUnit { get { return _transform; } }
	#endregion
}
