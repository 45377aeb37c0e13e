/*
 * Slowly spins the background around the vertical axis. When the level has the camera follow the
 * sheep, it also keeps the background horizontally under the camera target while keeping its own
 * height.
 */
using UnityEngine;

public class Backgraund : MonoBehaviour
{
	public float speed = 0.5f;
	private Transform _transform;
	
	void Awake()
	{
		useGUILayout = false;
	}

	void Start ()
	{
		_transform = transform;
		
		if(ControllerLevel.thisLink.cameraMoveToSheep)
		{
			Vector3 v3 = GlobalBase.instance.CameraGoToSheepStartPos;
			_transform.position = new Vector3(v3.x, _transform.position.y, v3.z);
		}
	}
	
	void Update ()
	{
		_transform.eulerAngles += new Vector3(0, speed * Time.deltaTime, 0);
		
		if(ControllerLevel.thisLink.cameraMoveToSheep)
		if(GlobalBase.instance.CameraGoToSheep != null)
		{
			Vector3 v3 = GlobalBase.instance.CameraGoToSheep.position;
			Vector3 v3tr = new Vector3(v3.x, _transform.position.y, v3.z);
			// Lerp by deltaTime closes a fraction of the remaining gap each frame, so the
			// background trails the target smoothly instead of snapping to it.
			_transform.position = Vector3.Lerp(_transform.position, v3tr, Time.deltaTime);
		}
	}
}
