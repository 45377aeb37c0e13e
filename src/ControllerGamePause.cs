/*
 * Pauses the game by setting Time.timeScale to 0. For code that must keep animating while paused,
 * deltaTime returns real time measured between Update calls instead of scaled time.
 */
using UnityEngine;

public class ControllerGamePause : MonoBehaviour
{
	static bool pause; 	// Пауза
	
	// Для_прочета_delta_time_на_паузе
	static float _deltaTime;
	float ltime;
	float dtime;
	
	#region __________
	
	void Awake()
	{
		_deltaTime = 0;
		Pause = false;
		useGUILayout = false;
	}
	
	#endregion
	
	#region __________
	
	// Update_обновляет_паузу
	void Update()
	{
		// realtimeSinceStartup ignores timeScale. Since ltime starts at 0, the first frame's value
		// spans all time since startup.
		dtime = Time.realtimeSinceStartup - ltime;
		ltime = Time.realtimeSinceStartup;
		_deltaTime = dtime;
	}
	
	#endregion
	
	#region __________
	
	public static float deltaTime {
		get {
			return pause ? _deltaTime : Time.deltaTime; // Сокращенный if, else
		}
	}
	
	#endregion
	
	#region __________
	// Доступ
	public static bool Pause {
		get {
			return pause;
		}
		set {
			if(value)	Time.timeScale = 0f;
			else		Time.timeScale = 1f;
			pause = value;
		}
	}
	
	#endregion
}
