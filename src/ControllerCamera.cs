/*
 * Drives transient camera effects, each a value that decays toward zero every frame: a zoom along
 * the view direction, a push on X and Z, and a roll shake. The static Zoom, Move and Shaking store
 * a starting strength and raise a flag on the instance saved in Awake. Update then runs zoom,
 * move, shake and sheep-follow in that order. When the level enables it, the camera also eases
 * toward its start position, offset by how far the followed sheep has moved.
 */
using UnityEngine;

public class ControllerCamera : MonoBehaviour
{	
	private static ControllerCamera thisLink;
	
	float zoom; 	// Текущая отдаленость
	bool actZoom;	// Показ зум
	
	float shakingForce; 	// Текущая дергалость камеры
	bool shaking;			// Показание движения
	
	Transform _transform;	// Ссылка на трансформ
	
	// Для_прослеживания_овечки
	bool moveToSheep;
	Vector3 startPosition;
	
	// Для_передвижения
	float moveX;
	float moveZ;
	bool actMove;

	#region __________
	
	void Awake ()
	{
		thisLink = this;
		_transform = transform;
		// Saved before any movement, because the sheep-follow target is this position plus the
		// sheep's displacement.
		startPosition = _transform.position;
		useGUILayout = false;
	}
	
	#endregion
	
	#region __________
	
	void Update ()
	{
		// Отдалет
		ZoomIs();
		
		// Движение камеры
		MoveIs();
		
		// Дергалость камеры
		ShakingIs();
		
		// Слежение за овечкой
		CiklMoveToSheep();
	}
	
	#endregion
	
	#region __________
	
	void CiklMoveToSheep ()
	{
		if(ControllerLevel.thisLink.cameraMoveToSheep && GlobalBase.instance.CameraGoToSheep != null){
			Vector3 sheepP = GlobalBase.instance.CameraGoToSheep.position;
			Vector3 sheepStartP = GlobalBase.instance.CameraGoToSheepStartPos;
			
			// Example: the sheep started at (2,0,3) and is now at (5,0,3), so the target is the
			// start shifted 3 on X. Lerp by deltaTime closes part of the gap each frame.
			Vector3 cameraP = startPosition + (sheepP - sheepStartP);
			
			_transform.position = Vector3.Lerp(_transform.position, cameraP, Time.deltaTime);
		}
	}
	
	#endregion
	
	#region __________
	
	// Дергалость камеры
	public static void Shaking (Camera cam, float range)
	{
		thisLink.shaking = true;
		// The roll is randomised once and scaled by frame time. ShakingIs then eases it toward
		// zero at 2*deltaTime per frame and stops below 0.02.
		thisLink.shakingForce = Random.Range(-range, range) * Time.deltaTime;
		cam.transform.eulerAngles = new Vector3(cam.transform.eulerAngles.x, cam.transform.eulerAngles.y, thisLink.shakingForce);
	}
	
	void ShakingIs ()
	{
		if(shaking){
			shakingForce = Mathf.Lerp(shakingForce, 0f, 2f * Time.deltaTime);
			if(GlobalBase.Distance(shakingForce, 0f) < 0.02f){
				shaking = false; shakingForce = 0f;
			}
			_transform.eulerAngles = new Vector3(_transform.eulerAngles.x, _transform.eulerAngles.y, shakingForce);
		}
	}
	
	#endregion
	
	#region __________

	// Отдалет
	public static float Zoom {
		set { if(value != 0f) Sound.Play(ControllerAudio.thisLink.clipCameraZoom, 0.2f); thisLink.zoom = value; thisLink.actZoom = true; }
	}

	void ZoomIs ()
	{
		if(actZoom){
			zoom = Mathf.Lerp(zoom, 0f, 2f * Time.deltaTime);
			if(GlobalBase.Distance(zoom, 0f) < 0.02f){
				actZoom = false; return;
			}
			_transform.position += _transform.forward * zoom * Time.deltaTime;
		}
	}
	
	#endregion
	
	#region __________
	
	// Движение
	public static void Move (float x, float z)
	{
		Sound.Play(ControllerAudio.thisLink.clipCameraZoom);
		thisLink.moveX = x;
		thisLink.moveZ = z;
		thisLink.actMove = true;
	}
	
	void MoveIs ()
	{
		if(actMove){
			moveX = Mathf.Lerp(moveX, 0, 2 * Time.deltaTime);
			moveZ = Mathf.Lerp(moveZ, 0, 2 * Time.deltaTime);
			if(GlobalBase.Distance(moveX, 0) < 0.02f && GlobalBase.Distance(moveZ, 0) < 0.02f){
				actMove = false; return;
			}
			_transform.position += new Vector3(moveX * Time.deltaTime, 0, moveZ * Time.deltaTime);
		}
	}
	
	#endregion
}
