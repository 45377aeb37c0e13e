/*
 * Exit pad that holds a sheep. A sheep acting on it is frozen and scored, and the pad becomes
 * pressed; the pad drops back if no sheep stays within range. ChickPointList polls getDown and,
 * when its group is done, sets showBlock. That frees the Map cell and removes the loop effect. If
 * the pad is pressed, it also starts a 3-second countdown that releases the sheep, destroys the
 * pad and lifts any time pause.
 */
using UnityEngine;


public class ChickPoint : MonoBehaviour, IUnit, IUnitAction {
	void Awake(){
		useGUILayout = false;
	}
	
	CharacterSheep sheep;
	public CharacterSheep Sheep{
		get{return sheep;}
	}
	
	public GameObject particleFxLoop; GameObject _particleFxLoop;
	float pauseSitting = 3.0f;
	int x,z;
	Transform _transform;
	
	
	bool wait;//等待是否操作过
	bool endWait;//结束操作标记
	
	
	void Start () {
		_transform = transform;
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(x,0,z);
		
		// Clears any player arrow on this cell before claiming the cell in Map.
		ArrowPlayer.ArrowRemove(x,z);
		Map.instance.AddData(x,z,this);
		
		_particleFxLoop = (GameObject)Instantiate(particleFxLoop, _transform.position, new Quaternion());
	}//Start
	
	
	public bool getDown;
	public bool showBlock;//显示被构件
	
	Moving move;
	
	void Update () {
		if(!endWait){
			if(wait && showBlock){endWait = true;}
			
			//特效的显示控制
			if(showBlock){
				if(_particleFxLoop != null){
					Map.instance.DelData(x,z);//把出口修改为未被占领状态
					Destroy(_particleFxLoop) ;//删除特效
					_particleFxLoop = null;
				}
			}
			
			if(wait && !endWait){
				// The scan radius is 1-0.55, i.e. 0.45; finding something not tagged Sheep also
				// releases the pad.
				move = MyCollision.Scan(_transform.position,1-0.55f);
				if(move == null){
					DownBut = false;
				}else{
					if(move.gameObject.tag != "Sheep"){
						DownBut = false;
					}
				}
			}
		}else{
			//换图判断
			pauseSitting = pauseSitting - Time.deltaTime;
			if(pauseSitting <= 0){
				if(sheep != null){
					sheep.Sit = false;//释放绵羊
				}
				Destroy(gameObject);//自杀传送口
				
				if(ControllerTime.Pause){
					ControllerTime.Pause = false;
				}
			}
		}
	}//Update
	
	public void UnitAction(MonoBehaviour _mb){
		if(!wait){//没有被计量器锁定的时候
			if(!showBlock){//没有被计量器锁定的时候
				if(_mb is CharacterSheep){
					sheep = (CharacterSheep)_mb;
					sheep.Sit = true;//绵羊冻结
					DownBut = true;
					
					//添加分数
					ControllerScores.AddScores(ControllerScores.HowMuch.FinishPoint, transform.position);
				}//if characterSheep
			}//!showBlock
			
		}//!wait
	}
	
	/// <summary>
	/// Setting true plays the switch sound and the teleport effect; setting false forgets the
	/// sheep.
	/// </summary>
	public bool DownBut{
		set{
			wait = value;
			getDown = value;
			
			if(value){
				Sound.Play(ControllerAudio.thisLink.clipSwitchLight);//传送口结束声音
				Instantiate(ControllerObjectLoad.TeleportIn,new Vector3(_transform.position.x, 0.3f, _transform.position.z), new Quaternion());//传送
			}else{
				sheep = null;
			}
		}
	}
	
	public UnitTag TagUnit{
		get{return UnitTag.ChickPoint;}
	}
}
