/*
 * Rotating arrow tile. Once MapBlock activates it, it advances its direction every 3 seconds and
 * turns any character it acts on to that direction. It snaps to an integer cell and registers in
 * Map in Start. Its IUnitMapShow properties are read by MapBlock to animate its appearance.
 */
using UnityEngine;

/// <summary>
/// 箭头定位器
/// 自带旋转 
/// </summary>
public class ArrowRotate : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow {
	void Awake(){
		useGUILayout = false;
	}
	
	
	Transform _transform;
	
	public MoveTo arrowTo;
	
	
	float time;
	
	void Start () {
		_transform = transform;
		int posX = Mathf.RoundToInt(_transform.position.x);
		int posZ = Mathf.RoundToInt(_transform.position.z);
		_transform.position = new Vector3(posX,_transform.position.y,posZ);
		
		Map.instance.AddData(posX, posZ, this);
		
		// Stored before MapBlock's first Update shrinks the tile to zero; the show animation grows
		// it back to this scale.
		_startLocalScale = _transform.localScale;
	}//Start
	
	/// <summary>
	/// After more than 3 seconds of active time the direction steps in enum order, wrapping from
	/// left back to up; the rotation then eases like ArrowPlayer's.
	/// </summary>
	void Update () {
		if(UnitActive){
			time = time + Time.deltaTime;
			
			if(time > 3){
				time = 0;
				arrowTo = arrowTo < MoveTo.left ? arrowTo + 1 : MoveTo.up;
			}
			
			toAngle = 0;
			if(arrowTo == MoveTo.up){
				toAngle = 0;
			}
			if(arrowTo == MoveTo.right){
				toAngle = 90;
			}
			if(arrowTo == MoveTo.down){
				toAngle = 180;
			}
			if(arrowTo == MoveTo.left){
				toAngle = 270;
			}
			
			angle = Mathf.LerpAngle(_transform.eulerAngles.y,toAngle,10*Time.deltaTime);
			_transform.eulerAngles = new Vector3(0,angle,0);
			
		}
	}//Update

	float toAngle;
	float angle;
	
	/// <summary>
	/// Ignored until MapBlock sets UnitActive; uses the same fence check as ArrowPlayer.
	/// </summary>
	public void UnitAction(MonoBehaviour _mb){
		Character character = _mb as Character;
		if(character != null){
			if(UnitActive){
				if(character.Direction != arrowTo){
					if(!MapFence.FenceIs(character.RetX, character.RetZ, arrowTo)){
						character.Direction = arrowTo;
					}
				}
			}
		}
	}//UnitAction
	
	
    #region Отрефакторик
    public UnitTag TagUnit
    {
		get{return UnitTag.ArrowRotate;}
	}
	
	public GameObject Go
    {
		get{return gameObject;}
	}
	
	
	bool _unitActive;
	public bool UnitActive
    {
		get{return _unitActive;}
		set{_unitActive = value;}
	}
	
	public ShowFxTip GetFxTip
    {
		get{return ShowFxTip.Scale;}
	}
	
	public ShowFxLayer GetFxLayer
    {
		get{return ShowFxLayer.FloorFance;}
	}
	
	bool _show;
	public bool Show
    {
		get{return _show;}
		set{
			_show = value;
			renderer.enabled = value;
		}
	}
	
	public bool NoRemoveShowList
    {
		get{return true;}
	}
	
	Vector3 _startLocalScale;
	
	public Vector3 StartLocalScale
    {
		get{return _startLocalScale;}
	}//StartLocalScale
    #endregion
}//ArrowRotate
