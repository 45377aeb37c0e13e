/*
 * Reveals groups of exit pads one at a time. Child ChickPointList objects are named with integers,
 * and the static startNumberPoint and searchToShowPoint, which ChickPointList.Comlite advances,
 * pick the next group. Once the index passes the highest name, the final timer is set and the
 * teleport effect plays once.
 */
using UnityEngine;


public class ChickPointBase : MonoBehaviour {
	void Awake(){
		useGUILayout = false;
	}
	
	public TeleportExitLevel teleport;
	
	ChickPointList[] listFinishPoints;
	public static int startNumberPoint;
	
	public static bool searchToShowPoint;
	
	int countFinishPoints;
	
	public int timeMinutesTeleportToEnd;
	public int timeSecondsTeleportToEnd = 15;
	
	void Start () {
		listFinishPoints = GetComponentsInChildren<ChickPointList>();
		//寻找最大数据
		foreach(ChickPointList cpl in listFinishPoints){
			// int.Parse throws if a child's name is not an integer.
			int pointNumber = int.Parse(cpl.name);
			
			if(pointNumber > countFinishPoints){
				countFinishPoints = pointNumber;
			}//if
		}
		
		searchToShowPoint = true;
		startNumberPoint = 0;
		teleport.Show = false;
	}//Start
	
	void Update () {
		ShowPoint();
	}//Update
	
	
	void ShowPoint(){
		if(searchToShowPoint){
			listFinishPoints = GetComponentsInChildren<ChickPointList>();
		
			// With groups 0, 1 and 2 the count is 2, so after group 2 completes, index 3 ends the
			// sequence.
			if(startNumberPoint <= countFinishPoints){
				foreach(ChickPointList cpl in listFinishPoints){
					if(int.Parse(cpl.name) == startNumberPoint){
						cpl.AddPoint();
						searchToShowPoint = false;
					}
				}
			}else{
				AllComlite();
			}
		}
	}//ShowPoint
	
	bool comlite;
	void AllComlite(){
		if(!comlite){
			ControllerTime.SetMinutes = timeMinutesTeleportToEnd;
			ControllerTime.SetSeconds = timeSecondsTeleportToEnd;
			
			comlite = true;
			teleport.PlayFX();
		}
	}//AllComlite	
}//ChickPointBase
