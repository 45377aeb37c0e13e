/*
 * Shows the player's arrow count on a 3D number display. Each frame, unless adding arrows is
 * blocked or the game is paused, it runs ArrowPlayer.ArrowCikl and then pulses the display while
 * ArrowPlayer.ArrowCost equals ARROW_MAX. Start caches the display's transform, base scale and
 * material, which the pulse in NoArrow writes to. On infinite-arrow levels every renderer under
 * the display is hidden and the pulse is skipped.
 */
using UnityEngine;

public class ControllerArrows : MonoBehaviour
{
	[HideInInspector]
	public static ControllerArrows	thisLink; // Ссылка на самого себя
	public My3DGuiNumber			my3DGuiNumberArrow;
	
	// Для_мигания
	bool			arrowAlphaS;
	/// <summary>
	/// Swings between about 0.2 and 0.5; 0.5 is the rest value that NoArrow checks to know the
	/// display is already reset.
	/// </summary>
	float			arrowAlpha = 0.5f;
	float			size;
	Transform		my3DGuiNumberArrowTrans;
	Material		my3DGuiNumberArrowMat;
	
	#region __________
	
	void Awake ()
	{
		thisLink = this;
		useGUILayout = false;
	}
	
	#endregion
	
	#region __________
	
	void Start ()
	{
		// Запись количество доступных стрелок
		my3DGuiNumberArrow.SetNumber(ArrowPlayer.ARROW_MAX);
		
		// Если уровень с бесконечными стрелами, скрываем
		if(ControllerLevel.thisLink.arrowInfinitely){
			foreach(Transform tr in my3DGuiNumberArrow.gameObject.GetComponentsInChildren<Transform>()){
				if(tr.renderer != null){
					tr.renderer.enabled = false;
				}
			}
		}
		// Для_мигания
		size = my3DGuiNumberArrow.transform.localScale.x;
		my3DGuiNumberArrowTrans = my3DGuiNumberArrow.transform;
		my3DGuiNumberArrowMat = my3DGuiNumberArrow.renderer.material;
	}
	
	#endregion
	
	#region __________
	
	void Update ()
	{
		// Проверка что выделяется строели
		// На всякий случай обнулину
		if(GlobalBase.instance.arrowAllRemove && ArrowPlayer.ArrowCost == 0) GlobalBase.instance.arrowAllRemove = false;
		
		if(!ControllerLevel.thisLink.blockAddArrow && !ControllerGamePause.Pause){ ArrowPlayer.ArrowCikl(); NoArrow(); }
	}
	
	#endregion
	
	#region __________
	
	void NoArrow ()
	{
		if(!ControllerLevel.thisLink.arrowInfinitely){
			// Если_стрелок_нету
			if(ArrowPlayer.ArrowCost == ArrowPlayer.ARROW_MAX){
				// Начинаем мигать
				if(!arrowAlphaS){
					// Fades down until below 0.2, then arrowAlphaS flips so later frames fade up
					// until above 0.5, giving a ping-pong blink.
					arrowAlpha -= Time.deltaTime;
					if(arrowAlpha < 0.2f) arrowAlphaS = true;
				}else{
					arrowAlpha += Time.deltaTime;
					if(arrowAlpha > 0.5f) arrowAlphaS = false;
				}
				
				// Scale follows alpha: with size 1, alpha 0.5 gives 1.167 and alpha 0.2 gives
				// about 1.067.
				float scaleAlpha = size + arrowAlpha/3;
				
				my3DGuiNumberArrowTrans.localScale = new Vector3(scaleAlpha,scaleAlpha,scaleAlpha);
				my3DGuiNumberArrowMat.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,arrowAlpha));
				
			}else if(arrowAlpha != 0.5f){
				// Restores scale and tint once after the count drops below the maximum; the != 0.5
				// test stops this from repeating every frame.
				arrowAlpha = 0.5f;
				arrowAlphaS = false;
				
				my3DGuiNumberArrowTrans.localScale = new Vector3(size,size,size);
				my3DGuiNumberArrowMat.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,arrowAlpha));
			}
		}
	}
	
	#endregion
}
