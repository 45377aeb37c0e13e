/*
 * Fence opener with a countdown display. In Start it hides the fence at its cell, registers in Map
 * and marks the floor walkable. Each frame it redraws the number when the rounded timeForFenceOpen
 * changes. When that value reaches 0, it plays a sound and animation, removes the hidden-fence
 * entry, blocks arrow placement and resets the display, once.
 */
using UnityEngine;

/// <summary>
/// 打开栅栏器
/// </summary>
public class FenceOpen : MonoBehaviour, IUnit {
	void Awake(){
		useGUILayout = false;
	}
	
	int x,z;
	int oldNomber;
	bool endTime;
	static float soundPause;
	
	public My3DGuiLineNumbers number;
	
	void Start () {
		Transform _transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		
		MapFence.HideFenceSet(x,z);//开启栅栏开启器
		Map.instance.AddData(x,z,this);
		
		MapFloor.Set(new Vector3(x,0,z),true);//设置地面可以活动
		

		oldNomber = Mathf.RoundToInt(ControllerLevel.thisLink.timeForFenceOpen);
		number.SetNumber(oldNomber);
	}//Start
	
	void Update () {
		if(!endTime){//结束计时判断
			// The time is compared after rounding, so 2.6 and then 2.4 redraw as 3 and then 2.
			if(oldNomber != Mathf.RoundToInt(ControllerLevel.thisLink.timeForFenceOpen)){
				oldNomber = Mathf.RoundToInt(ControllerLevel.thisLink.timeForFenceOpen);
				number.SetNumber(oldNomber);
			
				if(Mathf.RoundToInt(ControllerLevel.thisLink.timeForFenceOpen) <= 0){
					Sound.Play(ControllerAudio.thisLink.clipFenceOpen);//栅栏打开声音
					endTime = true;
					animation.Play();
					MapFence.HideFenceDel(x,z);
					
					ControllerLevel.thisLink.blockAddArrow = true;//阻止玩家可以放置箭头
					number.Reset();//开关按钮关闭
				}
			}
		}//если
	}//Update

    #region Отрефакторик
    public UnitTag TagUnit
    {
		get{ return UnitTag.FenceOpen;}
	}
    #endregion
}//FenceOpen
