using UnityEngine;

public class HelpController : MonoBehaviour
{
	public HelpElement[] helpElements;
	int element;	// Номер показывающегося help
	bool end;		// Все подсказки показаны
	bool start;
	public static HelpController thisLink;

	#region __________
	void Awake ()
	{
		useGUILayout = false;
		
		thisLink = this;
	}
	#endregion
	
	#region __________

	void Update ()
	{
		// Первый раз запускаем
		if(!start){
			helpElements[element].ActivateHelp = true;
			start = true;
		}

		// Если end false и текущий label закончил анимацию
		// Сделай end текущий label и включи следующий
		if(!end && helpElements[element].IsEnd()){
			helpElements[element].ActivateHelp = false;
			
			if(element+1 >= helpElements.Length){
				// Нету следующего label
				end = true;
			}else{
				// Есть
				element++;	// Переключаемся на следующий label
				helpElements[element].ActivateHelp = true;	// Показываем
			}
		}
	}
	#endregion
}
