/*
 * Samples the left mouse button and the world point under the cursor once per frame, exposing both
 * through static properties. Update refreshes the button flags first, then casts a ray from
 * Camera.main for up to 1000 units. On a miss ClickIn keeps the last hit point.
 */
using UnityEngine;

public class ControllerMouse : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	
	// Ссылки
	Camera cam = null;
	static bool _clickLeft;
	static bool _clickUp;
	static bool _downLeft;
	static bool _click;
	
	// Координаты клика
	static Vector3 _clickIn;
	
	#region __________

	// Ссылка на камеру
	void Start ()
	{
		cam = Camera.main;
	}

	#endregion

	// Действия клика
	// Координаты клика

	#region __________
	
	void Awake()
	{
		useGUILayout = false;
	}

	#region __________
	
	void Update ()
	{
		ReturnClick();
		
		#region __________
		// Координаты клика
		ray = cam.ScreenPointToRay (Input.mousePosition);
		
		if (Physics.Raycast (ray, out hit, 1000)) {
			_clickIn = hit.point;
		}
		#endregion
	}
	
	#region __________
	
	static void ReturnClick ()
	{
		// Обновление
		_clickLeft = _clickUp = _downLeft = _click = false;
		
		// Действия
		if (Input.GetMouseButtonDown (0)) {
			_click = _clickLeft = true;
		}
		if (Input.GetMouseButtonUp (0)) {
			_clickUp = true;
		}
		if (Input.GetMouseButton (0)) {
			_downLeft = true;
		}
	}
	#endregion
	#endregion

	// Доступ
	#region __________

	public static bool ClickLeft {
		get {
			return _clickLeft;
		}
	}
	
	public static bool DownLeft {
		get {
			return _downLeft;
		}
	}

	public static bool Click {
		get {
			return _click;
		}
	}

	public static bool ClickUp {
		get {
			return _clickUp;
		}
	}

	// Передает координаты мыши
	public static Vector3 ClickIn {
		get {
			return _clickIn;
		}
	}
	
	// Зокругляет значение
	public static int X {
		get {
			// Example: 2.5 rounds to 2 and 3.5 to 4, since RoundToInt sends halves to the even
			// number.
			return Mathf.RoundToInt(_clickIn.x);
		}
	}
	
	// Зокругляет значение
	public static int Z {
		get {
			return Mathf.RoundToInt(_clickIn.z);
		}
	}

	#endregion
	
	#endregion
}
