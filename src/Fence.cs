/*
 * A fence on one side of its cell (the side its y-rotation faces, as MoveTo): while active the
 * side is closed in Map.instance.fence, from both cells it parts. A boss can destroy it.
 */
using UnityEngine;

public class Fence : MonoBehaviour, IUnit, IBossDestructions, IUnitMapShow {
	int x, z;
	MoveTo side;
	Transform _transform;
	bool _unitActive;
	bool _show;
	Vector3 _startLocalScale;

	void Awake(){
		useGUILayout = false;
	}

	void Start(){
		_transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		side = Moving.AngleTo(_transform.eulerAngles.y);
		_startLocalScale = _transform.localScale;
		CharacterBoss.AddListDestructions(this);
	}

	public UnitTag TagUnit { get { return UnitTag.Fence; } }

	#region IUnitMapShow
	public GameObject Go { get { return gameObject; } }
	public bool UnitActive {
		get { return _unitActive; }
		set {
			_unitActive = value;
			MapFence.Side(Map.instance.fence, x, z, side, value);
		}
	}
	public ShowFxTip GetFxTip { get { return ShowFxTip.ScaleOnlyX; } }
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
