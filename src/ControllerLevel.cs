using UnityEngine;

public class ControllerLevel : MonoBehaviour
{
	public static ControllerLevel thisLink;
	public bool cameraMoveToSheep	= false; 	// Если камера следует за овцами
	
	// Для_уровней_рекомендуется не изменять, эти настройки лучше строить в гуе самого уровня
	public bool arrowInfinitely	= false; 	// поступление неограниченного количество стрелок
	public bool timeInfinitely 	= false; 	// поступление неограниченного времени
	public bool timePause		= false; 	// Пауза отсчета секунд времени уровня
	public int timeMinutesToEnd = 1; 		// Количество минут
	public int timeSecondsToEnd = 10; 		// Количество секунд врмени
	public bool blockAddArrow;				// Блокады добавления стрелы на доску
	public float timeForFenceOpen = 5; 		// Время открытия забора
	public bool hideGUI;						// Выключить гуи
	
	// Поставить музыку для этого уровня
	public MusicList	musicPlayLevel = MusicList.LevelMusic1;
	
	// Создание ссылки _this
	#region __________
	
	void Awake()
	{
		thisLink = this;
		useGUILayout = false;
	}
	
	#endregion
	
	// Поставить музыку
	#region __________

	void Start()
	{
		Music.PlaySmooth(musicPlayLevel);
	}

	#endregion
	
	#region __________
	
	void Update()
	{
		if (timeForFenceOpen > 0)
		{
			timeForFenceOpen -= Time.deltaTime;
		}
		
	}
	
	#endregion
}
