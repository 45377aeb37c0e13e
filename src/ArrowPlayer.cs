/*
 * Lets the player place, aim and delete direction arrows on integer grid cells, and turns
 * characters that step onto them. ArrowCikl turns mouse input into calls to ArrowAdd,
 * ArrowRotateTo and ArrowRemove. Each placed arrow registers itself in Map in Start and eases its
 * rotation toward ArrowTo. It removes itself when its floor disappears, when it is far from the
 * camera's sheep, or when a clear-all is requested. The count of placed arrows lives in GlobalBase
 * as ArrowCost.
 */
using UnityEngine;

/// <summary>
/// 箭头编辑器
/// </summary>
/// 
public class ArrowPlayer : MonoBehaviour, IUnit, IUnitAction {
	void Awake(){
		useGUILayout = false;
	}
		
	public const int ARROW_MAX = 5;
	int posX;
	int posZ;
	float turnToAngle;
	float myAngle;
	bool _accessIsClosed;
	Transform _transform;//可以被优化的组件
	MoveTo _arrowTo;
	
	/// <summary>
	/// Removal distance, checked only on levels with cameraMoveToSheep.
	/// </summary>
	float DISTANCE_REMOVE = 15;
	
			
	/// <summary>
	/// Snaps to the nearest integer cell (e.g. x 3.6 becomes 4) and registers under that cell in
	/// Map.
	/// </summary>
	void Start () {
		_transform = transform;
		posX = Mathf.RoundToInt(_transform.position.x);
		posZ = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(posX,_transform.position.y,posZ);
		
		Map.instance.AddData(posX,posZ,this);

		Sound.Play(ControllerAudio.thisLink.clipArrowAdd);//箭头添加声音
	}//Start
	
	/// <summary>
	/// LerpAngle takes the short way round, so turning from 270 to up covers 90 degrees; at 60 fps
	/// each frame closes about a sixth of the remaining gap.
	/// </summary>
	void Update () {
		if(!accessIsClosed){
			turnToAngle = 0;
			if(ArrowTo == MoveTo.up){
				turnToAngle = 0;
			}
			if(ArrowTo == MoveTo.right){
				turnToAngle = 90;
			}
			if(ArrowTo == MoveTo.down){
				turnToAngle = 180;
			}
			if(ArrowTo == MoveTo.left){
				turnToAngle = 270;
			}
			
			myAngle = Mathf.LerpAngle(_transform.eulerAngles.y,turnToAngle,10*Time.deltaTime);
			_transform.eulerAngles = new Vector3(0,myAngle,0);
		}
		
		if(!MapFloor.FloorIs(posX, posZ)){
			ArrowRemove(posX, posZ);
		}//地板被消除了
		
		if(ControllerLevel.thisLink.cameraMoveToSheep){//限制的关卡才能用
			if(GlobalBase.instance.CameraGoToSheep != null){
				bool remove = GlobalBase.Distance(GlobalBase.instance.CameraGoToSheep.position, _transform.position) > DISTANCE_REMOVE;
				if(remove){
					ArrowRemove(posX, posZ);
				}
			}
		}
		
		// Every arrow removes itself here, each one lowering ArrowCost; the arrow that brings the
		// count to 0 clears the flag.
		if(GlobalBase.instance.arrowAllRemove){
			ArrowRemove(posX, posZ);
			if(ArrowCost == 0){
				GlobalBase.instance.arrowAllRemove = false;
			}
		}
	}//Update
	
	
	/// <summary>
	/// Only redirects a character whose direction differs, and only when MapFence reports no fence
	/// from the character's cell in that direction.
	/// </summary>
	public void UnitAction(MonoBehaviour _mb){
		Character character = _mb as Character;
		if(character != null){
			if(character.Direction != ArrowTo){//避免瞬间修改箭头的方向，所以这次加一层direction 和当前数据的判断
				if(!MapFence.FenceIs(character.RetX, character.RetZ, ArrowTo)){
					character.Direction = ArrowTo;
				}
			}
		}
	}//UnitAction
	
	public void Remove(){
		ArrowRemove(posX, posZ);
	}
	
    public float GetPosX
    {
		get{return posX;}
	}
    public float GetPosZ
    {
		get{return posZ;}
	}
	
	public MoveTo ArrowTo
    {
		get{
			return _arrowTo;
		}
		set{
			_arrowTo = value;
		}
	}
	public bool accessIsClosed
    {
		get{
			return _accessIsClosed;
		}
		set{
			_accessIsClosed = value;
		}
	}//accessIsClosed
		
	/// <summary>
	/// Setting this also refreshes the counter with the arrows left (e.g. a cost of 2 shows 3),
	/// unless arrows are unlimited.
	/// </summary>
	static public int ArrowCost
    {
		get{return GlobalBase.instance.arrowCost;}
		set{
			GlobalBase.instance.arrowCost = value;
			if(!ControllerLevel.thisLink.arrowInfinitely){
				ControllerArrows.thisLink.my3DGuiNumberArrow.SetNumber(ARROW_MAX - GlobalBase.instance.arrowCost);
			}
		}
	}
	
    #region Отрефакторик
	public UnitTag TagUnit
    {
		get{return UnitTag.ArrowPlayer;}
	}//TagUnit
    #endregion
	
	/// <summary>
	/// arrowClickIn marks that this press added an arrow, so the release of the same press won't
	/// delete it; it is cleared on every release. A release deletes only an unlocked arrow at the
	/// stored press cell.
	/// </summary>
	static public void ArrowCikl(){
		if(ControllerMouse.Click){
			int posX = Mathf.RoundToInt(ControllerMouse.ClickIn.x);
			int posZ = Mathf.RoundToInt(ControllerMouse.ClickIn.z);
			
			GlobalBase.instance.arrowClickInX = posX;
			GlobalBase.instance.arrowClickInZ = posZ;
			
			if(GlobalBase.instance.arrowClickInX == posX && GlobalBase.instance.arrowClickInZ == posZ){
				if(Map.instance.Data(posX, posZ) == null){
					//阻止调用另外两次设置交叉在一起的错误
					ArrowAdd(posX, posZ);//添加箭头
					GlobalBase.instance.arrowClickIn = true;
				}
			}
		}
		
		if(ControllerMouse.ClickUp){
			int posX = Mathf.RoundToInt(ControllerMouse.ClickIn.x);
			int posZ = Mathf.RoundToInt(ControllerMouse.ClickIn.z);
				
			if(!GlobalBase.instance.arrowClickIn){
				if(GlobalBase.instance.arrowClickInX == posX && GlobalBase.instance.arrowClickInZ == posZ){
					if(Map.instance.Data(posX, posZ) != null){
						if(Map.instance.Data(posX, posZ).TagUnit == UnitTag.ArrowPlayer){
							ArrowPlayer arrow = Map.instance.Data(posX, posZ) as ArrowPlayer;
							if(!arrow.accessIsClosed){
								ArrowRemove(posX, posZ);//删除箭头
								Sound.Play(ControllerAudio.thisLink.clipArrowDelete);//箭头删除声音
							}
						}//if arrowPlayer
					}
				}
			}
			GlobalBase.instance.arrowClickIn = false;
		}
		
		
		if(ControllerMouse.DownLeft){
			ArrowRotateTo();
		}
	}//ArrowCikl
	
	/// <summary>
	/// Does nothing unless the cell holds a player arrow, so callers may pass any cell.
	/// </summary>
	static public void ArrowRemove(int x, int z){
		if(Map.instance.Data(x, z) != null){
			if(Map.instance.Data(x, z).TagUnit == UnitTag.ArrowPlayer){
				Instantiate(ControllerObjectLoad.ArrowClickDel,new Vector3(x,0.02f,z),new Quaternion());
				ArrowPlayer ap =  Map.instance.Data(x, z) as ArrowPlayer;
				Destroy(ap.gameObject);
				Map.instance.DelData(x, z);
				ArrowCost = ArrowCost - 1;
			}
		}
	}//ArrowRemove

	static void ArrowRotate(ArrowPlayer arrow){
		arrow.ArrowTo = arrow.ArrowTo < MoveTo.left ? arrow.ArrowTo + 1 : MoveTo.up;
	}//ArrowRotate
	
	static void ArrowRotateTo(){
		int posX = Mathf.RoundToInt(ControllerMouse.ClickIn.x);
		int posZ = Mathf.RoundToInt(ControllerMouse.ClickIn.z);
		
		if(Map.instance.Data(GlobalBase.instance.arrowClickInX, GlobalBase.instance.arrowClickInZ) != null){
			if(Map.instance.Data(GlobalBase.instance.arrowClickInX, GlobalBase.instance.arrowClickInZ).TagUnit == UnitTag.ArrowPlayer){
				if(GlobalBase.instance.arrowClickInX != posX || GlobalBase.instance.arrowClickInZ != posZ){
					//arrow rotate
					ArrowPlayer ap = Map.instance.Data(GlobalBase.instance.arrowClickInX, GlobalBase.instance.arrowClickInZ) as ArrowPlayer;
					
					// Atan2(dx, dz) measures the drag in radians from +z toward +x, with bands
					// split at ±0.75 and ±2.25. Dragging toward +z (0) sets down, toward +x (about
					// 1.57) sets left, toward -x sets right, and toward -z (about ±3.14) sets up.
					float angle = Mathf.Atan2(ControllerMouse.ClickIn.x - GlobalBase.instance.arrowClickInX, ControllerMouse.ClickIn.z - GlobalBase.instance.arrowClickInZ);
					
					if(angle > -0.75  && angle < 0.75){ap.ArrowTo = MoveTo.down;}
					if(angle >= 0.75  && angle < 2.25){ap.ArrowTo = MoveTo.left;}
					if(angle >= 2.25  || angle < -2.25){ap.ArrowTo = MoveTo.up;}
					if(angle <= -0.75  && angle >= -2.25){ap.ArrowTo = MoveTo.right;}
				}
			}
		}
	}//ArrowRotateTo
	
	/// <summary>
	/// On limited levels a full count only plays the limit sound. Otherwise it spawns only on a
	/// cell that has floor and no Map entry, and raises ArrowCost.
	/// </summary>
	static void ArrowAdd(int x, int z){
		bool canAdd = false;
		
		if(!ControllerLevel.thisLink.arrowInfinitely){
			if(ArrowCost < ARROW_MAX){
				canAdd = true;
			}else{
				Sound.Play(ControllerAudio.thisLink.clipArrowEnd);//箭头箭头限制声音
			}
		}else{
			canAdd = true;
		}
		
		
		if(canAdd){
			if(MapFloor.FloorIs(x,z)){
				if(Map.instance.Data(x,z) == null){
					GameObject go = (GameObject)Instantiate(ControllerObjectLoad.ArrowLight);
					go.transform.position = new Vector3(x,0.02f,z);
					
					Instantiate(ControllerObjectLoad.ArrowClick,new Vector3(x,0.02f,z),new Quaternion());
					ArrowCost = ArrowCost + 1;
				}//if
			}//if
		}//if
	}//ArrowAdd
}//ArrowPlayer
