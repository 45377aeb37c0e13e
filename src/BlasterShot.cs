/*
 * Homing projectile run by a small state machine in which Update calls whichever step CurrentStep
 * holds. Create spawns the blaster effect at height 0.5 above a point and adds this component.
 * Start sets the first step, Activation, which waits just over 0.7 seconds, plays the laser sound
 * and picks a target. MoveToTarget then steers toward that target until it hits or starts moving
 * away, calls BlasterContact on it and explodes through Delete. Targets are claimed through
 * IBlaster.TargetBlaster, so later shots skip enemies already taken.
 */
using UnityEngine;

public class BlasterShot : MonoBehaviour {
	
	doStep CurrentStep;
	
	float time = 0;
	
	Transform _transform;
	Transform target;
	IBlaster character;
	
	
	void Awake() {
		useGUILayout = false;
	}
	
	
	void Start() {
		_transform = transform;
		CurrentStep = Activation;
	}
	
	void Update() {
		// Start assigns CurrentStep before the first Update runs.
		CurrentStep();
	}
	
	void Activation() {
		time += Time.deltaTime;
		if (time > 0.7f) {
			Sound.Play(ControllerAudio.thisLink.clipLaserFire);
			time = 0;
			SearchTarget();
			CurrentStep = MoveToTarget;
		}
	}
	
	void MoveToTarget() {
		if (target != null) {
			float _d1 = GlobalBase.Distance(_transform.position, target.position);
			// Slerp at 2 times deltaTime turns the shot gradually, so it curves toward the target
			// instead of snapping.
			transform.rotation = Quaternion.Slerp(_transform.rotation, Quaternion.LookRotation(target.position - _transform.position), 2f*Time.deltaTime);
			_transform.position += _transform.forward * 5f * Time.deltaTime;
			// Clamping keeps a low target from pulling the shot below y 0.4.
			if (_transform.position.y < 0.4f) _transform.position = new Vector3(_transform.position.x, 0.4f, _transform.position.z);
			float _d2 = GlobalBase.Distance(_transform.position, target.position);
			// A hit counts when the shot is closer than the target's x scale, or when this frame's
			// step raised the distance (d1 < d2). Example: 0.3 away from a target of scale 0.5 is
			// a hit.
			if (_d2 < target.lossyScale.x || _d1 < _d2) {
				character.BlasterContact();
				Delete();
			}
		}
		else {
			// A destroyed target leaves target null, so the shot simply explodes.
			Delete();
		}
	}
	
	void SearchTarget() {
		target = null;
		// A Boss-tagged object takes precedence; Enemy objects are searched only when there is
		// none.
		GameObject go = GameObject.FindGameObjectWithTag("Boss");
		if (go == null) {
			GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
			// An enemy qualifies only if it is under 500 away, has IBlaster on its first
			// MonoBehaviour and is not already claimed; the nearest one wins.
			float d = 500;
			foreach(GameObject _go in gos) {
				float _d = GlobalBase.Distance(_go.transform.position, _transform.position);
				IBlaster _character = _go.GetComponent<MonoBehaviour>() as IBlaster;
				if (_character != null && !_character.TargetBlaster && _d < d ) {
					d = _d;
					go = _go;
				}
			}
		}
		if (go != null) {
			character = go.GetComponent<MonoBehaviour>() as IBlaster;
			if (character != null) {
				character.TargetBlaster = true;
				target = go.transform;
				_transform.LookAt(target);
			}
		}
		// With nothing found, character stays null and the shot explodes at once.
		if (character == null) Delete();
	}
	
	void Delete() {
		Sound.Play(ControllerAudio.thisLink.MineExplorer);
		Instantiate(ControllerObjectLoad.LaserExplore, _transform.position, new Quaternion());
		Destroy(gameObject);
	}
	
	public static void Create(Vector3 position) {
		GameObject go = (GameObject)Instantiate(ControllerObjectLoad.FxBlaster);
		go.AddComponent<BlasterShot>();
		// The height is fixed at 0.5 whatever the given position's y.
		go.transform.position = new Vector3(position.x, 0.5f, position.z);
	}
	
	delegate void doStep();
}
