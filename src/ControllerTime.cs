/*
 * Counts down the level timer, kept as minutes and seconds on ControllerLevel, and shows it on the
 * My3DGuiNumber of the same object. Timer ticks once per accumulated second unless time is
 * infinite, paused or already over. At zero, EndTime shows the time-over panel. DecSecond,
 * SetSeconds and SetMinutes change the same fields from static code and redraw through
 * staticMy3DGuiNumber, so Awake must have run first.
 */
using UnityEngine;

public class ControllerTime : MonoBehaviour
{
	public static ControllerTime thisLink;		// Ссылка
	
	My3DGuiNumber my3DGuiNumberTime;
	static My3DGuiNumber staticMy3DGuiNumber;
	int numberTime;
	
	float tSec;
	bool endTime;
	
	#region __________

	void Awake()
	{
		thisLink = this;
		my3DGuiNumberTime = GetComponent<My3DGuiNumber>();
		staticMy3DGuiNumber = my3DGuiNumberTime;
		useGUILayout = false;
	}

	void Start()
	{
		// Переводим секунды в нужный формат
		my3DGuiNumberTime.SetNumber(GetNumberTime);
		
		// Если уровень с бесконечным временем, скрываем
		if(ControllerLevel.thisLink.timeInfinitely){
			foreach(Transform tr in my3DGuiNumberTime.gameObject.GetComponentsInChildren<Transform>()){
				if(tr.renderer != null){
					tr.renderer.enabled = false;
				}
			}
		}
	}
	#endregion
	
	#region __________

	void Update()
	{		
		// Далее обновляем время
		Timer();
	}
	#endregion
	
	#region __________

	private void Timer()
	{
		// Отсчитываем время уровня
		if(!endTime && !ControllerLevel.thisLink.timeInfinitely && !ControllerLevel.thisLink.timePause){
			tSec += Time.deltaTime;
			if(tSec >= 1){
				
				// The remainder past one second is dropped, so each tick waits a full second from
				// here.
				tSec = 0;
				ControllerLevel.thisLink.timeSecondsToEnd--;
				
				// Borrows a minute, so 1:00 becomes 0:59. At 0:00 the seconds reach -1, are
				// clamped to 0 and the timer ends.
				if(ControllerLevel.thisLink.timeSecondsToEnd < 0){
					if(ControllerLevel.thisLink.timeMinutesToEnd > 0){
						ControllerLevel.thisLink.timeMinutesToEnd--;
						ControllerLevel.thisLink.timeSecondsToEnd = 59;
					}else{
						ControllerLevel.thisLink.timeSecondsToEnd = 0;
						EndTime();
					}
				}
				
				// Писк для_оставшихся_пять_секунд
				if(!endTime && ControllerLevel.thisLink.timeMinutesToEnd == 0 && ControllerLevel.thisLink.timeSecondsToEnd <= 5 && ControllerLevel.thisLink.timeSecondsToEnd >= 0){
					Sound.Play(ControllerAudio.thisLink.clipTimeBeep);
				}
				
				// Пересчитываем секунды
				my3DGuiNumberTime.SetNumber(GetNumberTime);
			}
		}
	}

	// Пытаемся декрементировать время, вернет ЛОЖЬ если время = 0
	public static bool DecSecond()
	{
		// Returns false only at 0:00. Each call drains one second without ending the level; for
		// example 0:01 becomes 0:00 and returns true.
		if(ControllerLevel.thisLink.timeMinutesToEnd > 0 || ControllerLevel.thisLink.timeSecondsToEnd > 0){
			
			ControllerLevel.thisLink.timeSecondsToEnd--;
		
			if(ControllerLevel.thisLink.timeSecondsToEnd < 0){
				if(ControllerLevel.thisLink.timeMinutesToEnd > 0){
					ControllerLevel.thisLink.timeMinutesToEnd--;
					ControllerLevel.thisLink.timeSecondsToEnd = 59;
				}else{
					ControllerLevel.thisLink.timeSecondsToEnd = 0;
				}
			}
		
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
			return true;
		}else{
			return false;
		}
	}
	
	void EndTime ()
	{
		endTime = true;
		PanelsController.linkGo.ShowPanelTimeOver();
	}
	
	#endregion	
	
	#region __________

	// Доступ
	private static string GetNumberTime
	{
		get
		{
			// Seconds below ten get a leading zero: 2 minutes 5 seconds gives "205", while 2
			// minutes 15 seconds gives "215".
			string s;
			string plus;
			
			// Определяем были ли на позиции одни числа
			if(ControllerLevel.thisLink.timeSecondsToEnd < 10){ plus = "0"; }else{ plus = string.Empty; }
			
			// Получаем букв
			s = ControllerLevel.thisLink.timeMinutesToEnd.ToString() + plus + ControllerLevel.thisLink.timeSecondsToEnd.ToString();
			
			return s;
		}
	}
	
	// Доступ, PAUSE
	public static bool Pause {
		get {
			return ControllerLevel.thisLink.timePause;
		}
		set {
			ControllerLevel.thisLink.timePause = value;
		}
	}

	public static int SetSeconds {
		set {
			ControllerLevel.thisLink.timeSecondsToEnd = value;
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
		}
	}
	
	public static int SetMinutes {
		set {
			ControllerLevel.thisLink.timeMinutesToEnd = value;
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
		}
	}
	
	#endregion
}
