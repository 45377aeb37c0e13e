/*
 * Crumbling floor tile. While active, Update waits for a Sheep within 0.4 of the tile's start
 * position. It then shakes the tile for SecondsToFall seconds, clears its MapFloor cell, plays the
 * fall sound and drops the tile with growing speed for one second before hiding its renderer.
 * UnitActive and Destruction write the same MapFloor cell, and Show is ignored once the tile has
 * fallen.
 */
using UnityEngine;

public class FloorFall : MonoBehaviour, IBossDestructions, IUnitMapShow {
	
	public float SecondsToFall = 1;
	
	bool onFloor;
	bool activeOnFloor;
	bool fxFall;
	float time;
	Vector3 position;
	Transform _transform;
	bool _unitActive;
	bool _show;
	Vector3 _startLocalScale;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		_transform = transform;
		// The start position is the fixed centre for both the shake and the sheep scan.
		position = _transform.position;
		_startLocalScale = _transform.localScale;
		CharacterBoss.AddListDestructions(this);
	}
	
	void Update() {
		// OnFloor runs before FxFall, so the drop starts in the same frame it is triggered.
		OnFloor();
		FxFall();
	}
	
	void OnFloor() {
		if (UnitActive) {
			if (!activeOnFloor) {
				Moving _m = MyCollision.Scan(position, 0.4f);
				if (_m != null && _m.gameObject.tag == "Sheep") {
					activeOnFloor = true;
				}
			}
			else if (!onFloor) {
				time += Time.deltaTime;
				// Each frame lerps from the original position by deltaTime/3 toward a random point
				// within one unit, so the tile jitters near its place instead of drifting.
				float _x = Mathf.Lerp(position.x, Random.Range(position.x-1, position.x+1), Time.deltaTime/3f);
				float _z = Mathf.Lerp(position.z, Random.Range(position.z-1, position.z+1), Time.deltaTime/3f);
				_transform.position = new Vector3(_x, position.y, _z);
				if (time > SecondsToFall) {
					// Resetting time lets FxFall count its own one second from zero.
					time = 0;
					DataMapActive = false;
					onFloor = true;
					fxFall = true;
					Sound.Play(ControllerAudio.thisLink.clipFloorFall);
				}
			}
		}
	}
	
	void FxFall() {
		if (fxFall) {
			time += Time.deltaTime;
			// The drop per frame is time times 10 times deltaTime, so the fall speeds up as time
			// grows.
			_transform.position -= new Vector3(0, time*10*Time.deltaTime, 0);
			if (time > 1f) {
				renderer.enabled = false;
				fxFall = false;
			}
		}
	}
	
	bool DataMapActive {
		set {
			// Rounding turns the start position into the integer cell key used by MapFloor.
			int x = Mathf.RoundToInt(position.x);
			int z = Mathf.RoundToInt(position.z);
			MapFloor.Set(new Vector3(x, 0, z), value);
		}
	}
	
	// IUnit
	public GameObject Go { get { return gameObject; } }
	// IUnit
	public bool UnitActive { 
		get { return _unitActive; } 
		set { 
			_unitActive = value; 
			DataMapActive = value;
		} 
	}
	
	// IUnitMapShow
	public ShowFxTip GetFxTip { get { return ShowFxTip.ScaleOnlyZ; } }
	public ShowFxLayer GetFxLayer { get { return ShowFxLayer.FloorFance;} }
	public bool Show { 
		get { return _show; } 
		set { 
			// After the fall, Show changes nothing, so the fallen tile stays hidden.
			if (!onFloor) {
				_show = value;
				renderer.enabled = value;
			}
		} 
	}
	public bool NoRemoveShowList { get { return true; } }
	public Vector3 StartLocalScale { get { return _startLocalScale; } }
	
	public void Destruction() {
		DataMapActive = false;
		Destroy(gameObject);
	}
	public Transform TransformUnit { get { return _transform; } }
}
