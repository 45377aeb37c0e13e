/*
 * Registers a static decoration on the map grid at its rounded x,z cell and in the boss
 * destruction list, and lets map code switch its visibility and activity. Start must run before
 * UnitActive or Destruction are used, because both rely on the cached cell coordinates. Show turns
 * the main renderer and every child particle renderer on or off together.
 */
using UnityEngine;

public class Decoration : MonoBehaviour, IBossDestructions, IUnit, IUnitMapShow
{
	private int x, z;
	
	private Transform _transform;
	private bool _unitActive;
	
	private bool _show;
	private Vector3 _startLocalScale;
	
	//{IUnit_Set
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start ()
	{
		_transform = transform;
		_startLocalScale = transform.localScale;
		
		// The grid cell is the rounded world position, so a decoration at x = 2.6 occupies cell 3.
		x = Mathf.RoundToInt(transform.position.x); z = Mathf.RoundToInt(transform.position.z);
		Map.instance.AddData(x, z, this);
		
		CharacterBoss.AddListDestructions(this);
	}
	//IUnit_Set}
	
	//{IUnit
	public GameObject Go 
	{ get{ return gameObject; } }
	
	public bool UnitActive 
	{ 
		get { return _unitActive; }
		set
		{
			// Activating adds the fence-hide mark for this cell, and deactivating removes it.
			if(value) MapFence.HideFenceSet(x, z);
			else MapFence.HideFenceDel(x, z);
			
			_unitActive = value;
		}
	}
	//IUnit}	
	
	//{IUnitMap_Set
	public ShowFxTip GetFxTip 
	{ get{ return ShowFxTip.ScaleOnlyX; } }
	
	public ShowFxLayer GetFxLayer 
	{ get{ return ShowFxLayer.FloorFance; } }
	
	public bool Show 
	{ 
		get{ return _show; } 
		set
		{
			_show = value;
			ShowPartile = value;
			renderer.enabled = value;
		}
	}
	
	public bool NoRemoveShowList 
	{ get{ return true;} }
	
	public Vector3 StartLocalScale 
	{ get {return _startLocalScale; } }
	//IUnitMap_Set}
	
	//{IUnit_Set
	public UnitTag TagUnit 
	{ get{return UnitTag.Decoration;} }
	
	public void Destruction()
	{
		// The fence-hide mark is removed before destroying the object so the cell does not keep
		// it.
		MapFence.HideFenceDel(x, z);
		Destroy(gameObject);
	}
	
	public Transform TransformUnit
	{ get {return _transform; } }
	//} IUnit
	
	//{Opper_Set
	private bool ShowPartile
	{
		set
		{
			ParticleRenderer[] pr = transform.GetComponentsInChildren<ParticleRenderer>();
			foreach(ParticleRenderer p in pr)
			{
				p.renderer.enabled = value;
			}
		}
	}
	//Opper}

}
