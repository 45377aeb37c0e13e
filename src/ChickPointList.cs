/*
 * One group of exit pads whose child transforms are hidden markers. AddPoint spawns a ChickPoint
 * at each marker's x and z, sets the timer and starts polling. When enough pads are pressed, the
 * group advances ChickPointBase, requests an arrow clear, pauses time, gives the pads showBlock
 * and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class ChickPointList : MonoBehaviour {
	void Awake(){
		useGUILayout = false;
	}
	
	
	public GameObject chickPoint;
	List<ChickPoint> listPoints;
	bool action;//行动

	Transform _transform;
	
	public int timeMinutesToEnd;
	public int timeSecondsToEnd = 15;
	void Start () {
		_transform = transform;
		foreach(Transform t in GetComponentsInChildren<Transform>()){
			if(t != _transform){
				t.renderer.enabled = false;//关闭显示mesh.renderer
			}
		}
		
	}//Start
	
	
	void Update () {
		ScanPoints();
	}//Update
	
	void ScanPoints(){
		if(action){
			int countAction = 0;
			
			for(int i = 0; i < listPoints.Count; i++){
				if(listPoints[i].getDown){
					countAction++;
				}
			}
			
			if(countAction != 0){
				// The group is done when every pad is pressed, or when the pressed pads equal the
				// sheep still in play; e.g. 4 pads with 2 sheep left need 2 presses.
				if(countAction == listPoints.Count || countAction == (GlobalBase.instance.SheepsCount - GlobalBase.instance.SheepCountRemove)){
					Comlite();
				}
			}
			
		}//action
	}//ScanPoints
	
	void Comlite(){
		ChickPointBase.startNumberPoint++;
		ChickPointBase.searchToShowPoint = true;
		
		//箭头清除
		if(ArrowPlayer.ArrowCost > 0){
			// Only flagged when arrows exist, because ArrowPlayer clears the flag from an arrow's
			// own Update once the count reaches 0.
			GlobalBase.instance.arrowAllRemove = true;
		}
		
		ControllerTime.Pause = true;
		foreach(ChickPoint cp in listPoints){
			cp.showBlock = true;
		}
		
		Destroy(gameObject);
	}//Comlite
	
	public void AddPoint(){
		ControllerTime.SetMinutes = timeMinutesToEnd;
		ControllerTime.SetSeconds = timeSecondsToEnd;
		
		listPoints = new List<ChickPoint>();
		action = true;
		Transform[] all = GetComponentsInChildren<Transform>();
		
		foreach(Transform t in all){
			if(t != _transform){
				Vector3 instantiatePos = new Vector3(t.position.x,0,t.position.z);
				GameObject go = (GameObject)Instantiate(chickPoint,instantiatePos,new Quaternion());
				listPoints.Add(go.GetComponent<ChickPoint>());
			}
		}
	}//AddPoint
}//ChickPointList
