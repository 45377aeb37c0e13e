using UnityEngine;

public class ControllerScenes : MonoBehaviour
{
	const string NAME_COLOR = "_TintColor"; // Параметр прозрачности для перехода между уровнями
	const float ALPHA_SPEED = 1.5f; // Скорость_смены_сцен_exit
	
	// Параметры
	static bool playAlpha; 		// играет ли прозрачность
	static bool dark;  			// затемнить экран
	
	static bool progressLoading; 	// прогрессивная загрузка

	// Задачи
	static bool levelRestart;
	static bool levelNext;	
	static bool levelLoad;
	static string levelLoadN;
	
	// Переменные
	float alpha;
	
	// Для_передачи_яркости_альфаканала_на_задний_фон
	public static float AlphaFone;
	
	// Для_первого_входа
	bool firstStart;
	
	// Ссылки
	Renderer _renderer; 		// Ссылка на рендеры
	
	#region __________
	
	void Awake ()
	{
		useGUILayout = false;
	}
	
	#endregion
	
	#region __________

	void Start ()
	{
		// Ссылки
		_renderer = renderer;
		
		// В_начале
		_renderer.enabled = true;
		
		// Начинаем со светлой картинки
		Alpha = 1f;
		
		// Показываем
		Dark = false;
		
		// К альфа каналу фона
		AlphaFone = Alpha;
	}

	#endregion
	
	#region __________

	void Update ()
	{				
		// Играем exit
		if(firstStart) PlayAlpha();
		
		// Для_первого_входа
		firstStart = true;
		
		// Сменить уровень
		LevelRestartCikl();
		LevelNextCikl();
		LevelLoadCikl();
	}
	#endregion
	
	#region __________

	// Плавное появление и исчезновения экрана
	public void PlayAlpha ()
	{
		if(playAlpha){
			
			_renderer.enabled = true;
			
			float dal = dark ? 1f : 0f;
			
			if(Alpha < dal)
				Alpha += ALPHA_SPEED * ControllerGamePause.deltaTime;
			else
				Alpha -= ALPHA_SPEED * ControllerGamePause.deltaTime;
			
			
			if(GlobalBase.Distance(Alpha, dal) < 0.05f){
				playAlpha = false;
				Alpha = dal;
				if(!dark)_renderer.enabled = false;
			}
			
			// P.S. К альфа каналу фона в другой класс
			AlphaFone = Alpha;
		}
	}
	#endregion
	
	#region __________

	// Другие классы узнаю идет ли затухание
	public static bool AlphaPlaying
	{
		get
		{
			return playAlpha;
		}
	}
	
	// Доступ к яркосте
	public static bool Dark
	{
		get
		{
			return dark;
		}
		set
		{
			playAlpha = true;	// Играем
			dark = value;	// Темно не темно
		}
	}
	#endregion
	private float Alpha
	{
		get
		{
			return alpha;
		}
		set
		{
			_renderer.material.SetColor(NAME_COLOR, new Color(0, 0, 0, value));
			alpha = value;
		}
	}
	
	#region __________

	public static void LevelRestart()
	{
		Music.PlayStopSmooth();
		
		// Включаю перезагрузку уровня
		levelRestart = true;
		
		// Затемнить экран
		Dark = true;
	}
	
	// Перезагрузка уровня
	private void LevelRestartCikl()
	{
		if(levelRestart && Alpha == 1f){
			
			levelRestart = false;
			
			Loading.Level = Application.loadedLevelName;
		}
	}
	
	#endregion

	#region __________

	public static void LevelNext()
	{
		bool go = false;
		
		int noml = Scenes.GetNomberLevel(Application.loadedLevelName) + 1;
		if(SelectLevel.GetOpenLevel(noml)){
			if(!Commix.IsCommix(Scenes.Level(noml))){
				go = true;
			}
		}else{
			go = true;
		}
		
		if(go){
			Music.PlayStopSmooth();
		
			// Включаю_след_уровень
			levelNext = true;
			
			// Затемнить экран
			Dark = true;
		}
	}
	
	// След_уровень
	private void LevelNextCikl()
	{
		if(levelNext && Alpha == 1f){
			
			levelNext = false;
			
			int noml = Scenes.GetNomberLevel(Application.loadedLevelName) + 1;
			
			// Если_это_последний_уровень_ставлю_последний_подфайл!
			if(noml > SelectLevel.END_LEVEL){
				Loading.Level = Scenes.FinishGameLevel;
			
			}else if(Scenes.LEVELDEMO != 0 && noml > Scenes.LEVELDEMO){
				Nagscreen.Go(false);
			
			}else if(SelectLevel.GetOpenLevel(noml)){
				Loading.Level = Scenes.Level(noml);
				
			}else{
				Loading.Level = Scenes.SelectLevel;
			}
		}
	}
	
	#endregion

	#region __________

	public static void LevelLoad(string name, bool stopMusic, bool loadingScene)
	{
		progressLoading = loadingScene;
		
		if(stopMusic)
			Music.PlayStopSmooth();
		
		// Включаю загрузку
		levelLoad = true;
		
		// Затемнить экран
		Dark = true;
		
		// Какую_загружать
		levelLoadN = name;
	}
	
	public static void LevelLoad(string name, bool stopMusic, bool loadingScene, bool notSaveTime)
	{
		progressLoading = loadingScene;
		
		if(stopMusic)
			Music.PlayStopSmooth(notSaveTime);
		
		// Включаю загрузку
		levelLoad = true;
		
		// Затемнить экран
		Dark = true;
		
		// Какую_загружать
		levelLoadN = name;
	}
	
	// Загрузка
	private void LevelLoadCikl()
	{
		if(levelLoad && Alpha == 1f){
			
			levelLoad = false;
			
			if(progressLoading){
				Loading.Level = levelLoadN;
				
			}else{
				Application.LoadLevel(levelLoadN);
			}
			
			// Обнуляю загрузк уровня
			levelLoadN = string.Empty;
		}
	}
	
	#endregion
}
