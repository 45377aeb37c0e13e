using UnityEngine;

public class ControllerScores : MonoBehaviour
{
	#region __________
	
	// Ссылки
	static ControllerScores thisLink;
	public My3DGuiLineNumbers guiScoreHit;
	public My3DGuiLineNumbers guiScore;
	
	// Скрыть
	public bool hide;
	public bool noScoreInVersionGame;
	#endregion
	
	#region __________
	
	// Очки начисляются
	public enum HowMuch {
		FinishPoint = 1000, 
		RemoveEnemy1 = 250,	// Враг умирает
		RemoveEnemy2 = 500,	// Враг умирает
		EnemyFall1 = 150,	// Враг падает в пропасть
		EnemyFall2 = 300,	// Враг падает в пропасть
		SheepFinish = 5000,	// Овца пришла к точке
		Second = 10,		// Секунда времени
		OnPoint = 1000,		// Овца на точке
	}
	
	// ВСПОМОГАТЕЛЬНОЕ
	
	static int scores;
	
	// Для_замедления_прибавления_очков
	static float ScoreAddSlow;
	
	#region __________
	
	void Awake()
	{
		// Ссылке присваеваем
		thisLink = this;
		
		// Отключаем GUILayout
		useGUILayout = false;
	}
	
	// Обновляет
	void Start()
	{
		// В_начале_обнуление_очков
		scores = 0;
		ScoreAddSlow = 0;
		
		// Обновляем_гуи_появления_очков
		if(!hide){
			guiScoreHit.SetNumber(0);
			guiScore.SetNumber(scores);
		}
		
		if(noScoreInVersionGame){
			Reset();
		}
	}
	
	#endregion
	
	#region __________
	
	// Слежение за очками
	void Update()
	{
		// Медленное_добавление_очком
		if(!hide && scores != Mathf.RoundToInt(ScoreAddSlow)){
			ScoreAddSlow = Mathf.Lerp(ScoreAddSlow, scores, Time.deltaTime*4);
			guiScore.SetNumber(Mathf.RoundToInt(ScoreAddSlow));
		}
	}
	
	#endregion
	
	#region __________
	
	// Добавляет очки
	public static void AddScores(HowMuch much, Vector3 v3)
	{
		int addScore = (int)much;
		
		scores += addScore;
		
		if(!thisLink.hide){
			#region __________
			// Запускаем_объект_появления_очков_в_мире
			// Добавить(Позиция, Количество)
			Nomber3D.Add(v3, addScore);
			
			#endregion
		}
	}

	// Добавляет очки
	public static void AddScores(int score)
	{
		scores += score;
	}
	
	// Передает всего очков
	public static int Scores
	{
		get
		{
			return scores;
		}
	}
	
	#endregion
	#endregion
	
	public static void Reset()
	{
		thisLink.guiScore.Reset();
		thisLink.guiScoreHit.Reset();
		thisLink.hide = true;
	}
}
