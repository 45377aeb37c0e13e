/*
 * Group of energy points that a sheep collects by touch. Start adds each child to
 * GlobalBase.EnergyPointsAmount and hides it. AddPoint, called by FinishPointsBase when this
 * group's number comes up, records the children and attaches a plasma effect to each. Each frame,
 * every point is scanned for a Sheep within 0.5. Touching one removes and scores it. Emptying the
 * group shows the map block, moves and zooms the camera, opens and closes the listed fences, plays
 * exit teleport effects and signals FinishPointsBase to show the next group.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishPoints : MonoBehaviour {
	
	public float zoomCameraTo;
	public float cameraMoveToX;
	public float cameraMoveToZ;
	public MapBlock showMapBlock;
	public bool shoeExitTeleort;
	public TeleportExitLevel[] shoeExitTeleorts;
	public FencePointOpen[] fenceOpen;
	public FencePointOpen[] fenceClose;
	
	
	List<Transform> listPoints;
	bool action;
	FinishPointsBase finishPointsBase;
	
	Transform _transform;
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		_transform = transform;
		// Needs a FinishPointsBase on the parent; its teleport is used when shoeExitTeleort is
		// set.
		finishPointsBase = _transform.parent.GetComponent<FinishPointsBase>();
		Transform[] points = GetComponentsInChildren<Transform>();
		foreach(Transform point in points) {
			if (point != _transform) {
				GlobalBase.instance.EnergyPointsAmount++;
				// Every child is expected to have a renderer.
				point.renderer.enabled = false;
			}
		}
	}
	
	void Update() {
		CollisionPoints();
	}
	
	
	void CollisionPoints() {
		// listPoints exists only after AddPoint, which is also what raises action.
		if (action) {
			// When ContactSheep removes index i, the next entry shifts into i and is only checked
			// on the next frame.
			for (int i = 0; i < listPoints.Count; i++) {
				Moving cs = MyCollision.Scan(listPoints[i].position, 0.5f);
				if (cs != null && cs.gameObject.tag == "Sheep") {
					ContactSheep(i);
				}
			}
		}
	}
	
	void ContactSheep(int i) {
		Sound.Play(ControllerAudio.thisLink.clipEnergy);
		GameObject go = listPoints[i].gameObject;
		Vector3 position = go.transform.position;
		Instantiate(ControllerObjectLoad.Plasma2, position, new Quaternion());
		listPoints.Remove(go.transform);
		Destroy(go);
		if (listPoints.Count == 0) {
			ShowMapBlock(showMapBlock);
			ControllerCamera.Zoom = zoomCameraTo;
			ControllerCamera.Move(cameraMoveToX, cameraMoveToZ);
			foreach(FencePointOpen _fence in fenceOpen) {
				_fence.Open();
			}
			foreach(FencePointOpen _fence in fenceClose) {
				_fence.Close();
			}
			// Raising the number and the flag makes FinishPointsBase.ShowPoint activate the group
			// named with the next number.
			FinishPointsBase.startNumberPoint++;
			FinishPointsBase.searchToShowPoint = true;
			
			if (shoeExitTeleort) finishPointsBase.teleport.PlayFX();
			if (shoeExitTeleorts.Length >= 1) {
				foreach(TeleportExitLevel _te in shoeExitTeleorts) {
					_te.PlayFX();
				}
			}
		}
		// The energy counter and the score rise for every point, including the last.
		GlobalBase.instance.EnergyPointsAmountTake++;
		ControllerScores.AddScores(ControllerScores.HowMuch.FinishPoint, position);
	}
	
	public void AddPoint() {
		listPoints = new List<Transform>();
		action = true;
		// GetComponentsInChildren includes this transform, hence the exclusion test below.
		Transform[] points = GetComponentsInChildren<Transform>();
		foreach(Transform point in points) {
			if (point != _transform) {
				listPoints.Add(point);
				Vector3 position = new Vector3(point.position.x, 0.3f, point.position.z);
				GameObject _go = (GameObject)Instantiate(ControllerObjectLoad.Plasma1, position, new Quaternion());
				_go.transform.parent = point;
			}
		}
	}
	
	void ShowMapBlock(MapBlock mb) {
		if (mb != null) mb.show = true;
	}
}
