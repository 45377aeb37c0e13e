/*
 * One-shot teleport pad. When the unit is active, a character that enters is hidden, stopped and
 * made immortal. After half a second it reappears at pointTo, and the pad clears its map cell and
 * destroys itself. Start registers the component in the map cell under teleportGo and keeps
 * teleportGo's transform for positioning effects. Only one character is carried at a time: toMove
 * marks the pad as busy and also blocks Show from changing visibility during the transfer.
 */
using UnityEngine;

public class TeleportOne : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow
{
	/// <summary>
	/// Seconds a character stays hidden before it is moved to pointTo.
	/// </summary>
	private const float IN_PAUSE			= 0.5f;
	private Transform _transformTeleport	= null;
	private Character toMove				= null;
	private float toPause					= 0f;
	public  GameObject pointTo				= null;
	public  GameObject teleportGo           = null;
	private bool _unitActive				= false;
	private bool _show						= false;
	private Vector3 _startLocalScale		= Vector3.one;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start()
	{
		int x, z;
		x = Mathf.RoundToInt(teleportGo.transform.position.x);
		z = Mathf.RoundToInt(teleportGo.transform.position.z);
		
		transform.position	= new Vector3(x, 0, z);
		
		Map.instance.AddData(x, z, this);
		
		_startLocalScale		= transform.localScale;
		_transformTeleport  	= teleportGo.transform;
		// Moved to the origin after registration; effect positions use _transformTeleport rather
		// than this transform.
		transform.position		= new Vector3(0f, 0f, 0f);
	}
		
	void Update()
	{
		PauseTeleport();
	}
	
	private void PauseTeleport()
	{
		if(toMove != null)
		{
			toPause -= Time.deltaTime;
			
			// With 0.5 seconds at 60 frames per second, the move happens about 30 frames after
			// entry.
			if(toPause <= 0f)
			{
				toMove.ShowCharacter							= true;
				toMove.Stop										= false;
				toMove.Immortality								= false;
				// Placed at pointTo's X and Z, with the height forced to 0.
				toMove.gameObject.transform.position			= new Vector3(pointTo.transform.position.x, 0, pointTo.transform.position.z);
			
				Instantiate(ControllerObjectLoad.TeleportIn, 
					new Vector3(pointTo.transform.position.x, 0.5f, pointTo.transform.position.z), 
					new Quaternion());
					
				MapFence.FenceIsTurn(toMove);
					
				Sound.Play(ControllerAudio.thisLink.clipTeleportExit);
				
				// Clears the map cell and destroys this object, so the pad works only once.
				Del();
			}
		}
	}
	
	private void Del()
	{
		int x, z;
		// Uses the same rounding as Start, so the cell cleared here is the one registered there.
		x = Mathf.RoundToInt(teleportGo.transform.position.x);
		z = Mathf.RoundToInt(teleportGo.transform.position.z);
		Map.instance.DelData(x, z);
		
		Destroy(gameObject);
	}
	
	#region IUnityActtion
	
	public UnitTag TagUnit
	{
		get
		{
			return UnitTag.TeleportOne;
		}
	}
	
	public void UnitAction(MonoBehaviour _mb)
	{
		// На телепорт запрыгнул игрок
		if(UnitActive)
		{
			Character chr = _mb as Character;
			
			if(chr != null)
			{
				// A second character that arrives during the pause is ignored, because toMove is
				// already set.
				if(toMove == null)
				{
					toMove						= chr;
					ShowPartile					= false;
					toMove.ShowCharacter		= false;
					toMove.Stop					= true;
					toMove.Immortality			= true;
					toPause						= IN_PAUSE;
					Sound.Play(ControllerAudio.thisLink.clipTeleportIn);
					
					Instantiate(ControllerObjectLoad.TeleportIn, 
						new Vector3(_transformTeleport.position.x,0.3f,_transformTeleport.position.z), new Quaternion());
					LightFlashFX.Create(new Vector3(_transformTeleport.position.x,0.3f,_transformTeleport.position.z), new Color(0f,0f,1f), 15f);
				}
			}
		}
	}
	
	#endregion
	
	#region ПАРТИКЛЫ
	
	/// <summary>
	/// Toggles the particle renderers under teleportGo, not those under this object.
	/// </summary>
	private bool ShowPartile
	{
		set
		{
			ParticleRenderer[] particles 		= teleportGo.GetComponentsInChildren<ParticleRenderer>();
			
			foreach(ParticleRenderer part in particles)
			{
				part.renderer.enabled			= value;
			}
		}
	}
	
	#endregion
	#region IUnitMapShow
	
	public UnityEngine.GameObject Go
	{
		get
		{
			return teleportGo;
		}
	}
	
	public bool UnitActive
	{
		get
		{
			return _unitActive;
		}
		set
		{
			_unitActive							= value;
		}
	}
	
	public ShowFxTip GetFxTip
	{
		get
		{
			return ShowFxTip.Scale;
		}
	}
	
	public ShowFxLayer GetFxLayer
	{
		get
		{
			return ShowFxLayer.FloorFance;
		}
	}
	
	public bool Show
	{
		get
		{
			return _show;
		}
		set
		{
			if(toMove == null)
			{
				_show							= value;
				ShowPartile						= value;
			}
		}
	}
	
	public bool NoRemoveShowList
	{
		get
		{
			return true;
		}
	}
	
	public Vector3 StartLocalScale
	{
		get
		{
			return _startLocalScale;
		}
	}
	
	#endregion
}
