/*
 * Floor switch pressed by a sheep. While the switch is active and idle, the first CharacterSheep
 * that acts on it is seated and the switch marks itself pressed. Update releases the switch when
 * the scan at its cell with radius 0.45 finds no mover tagged Sheep. Once showBlock is set, Update
 * instead ends the wait for good and stands the sheep up. Activating the unit sets the floor state
 * in MapFloor and creates or toggles the particle effect, which Update destroys once showBlock is
 * true. Start snaps the object to the integer grid and registers it on the map.
 */
using UnityEngine;

public class TransformButSheep : MonoBehaviour, IUnit, IUnitAction, IUnitMapShow
{
	private CharacterSheep sheep = null;
	private int x, z							= 0;
	private bool wait							= false;
	/// <summary>
	/// Set once showBlock arrives while the switch is pressed; after that, Update does nothing.
	/// </summary>
	private bool endWait						= false;
	
	private Transform _transform				= null;
	private Moving move;
	
	public bool getDown							= false;
	public bool showBlock						= false;
	
	public GameObject particleFx  				= null;
	private GameObject _particleFx				= null;
	
	private bool _show							= false;
	private bool _unitActive					= false;
	private Vector3 _startLocalScale			= Vector3.zero;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start()
	{
		
		_transform								= transform;
		
		x										= Mathf.RoundToInt(_transform.position.x);
		z										= Mathf.RoundToInt(_transform.position.z);
		
		_transform.position						= new Vector3(x, 0, z);
		
		Map.instance.AddData(x, z, this);
		
		_startLocalScale						= _transform.localScale;
	}
	
	
	void Update()
	{
		if(UnitActive && !endWait)
		{
			if(wait && showBlock)
			{
				endWait							= true;
				sheep.Sit						= false;
			}
			
			if(showBlock && _particleFx != null)
			{
				Destroy(_particleFx);
				_particleFx						= null;
			}
			
			if(wait && !endWait)
			{
				move = MyCollision.Scan(_transform.position, 0.45f);
				
				// Releases the switch when the scan returns nothing or returns a mover whose
				// object is not tagged Sheep.
				if(move == null || move.gameObject.tag != "Sheep")
				{
					DownBut						= false;
				}
			}
		}
	}
	
	#region UnitAction
	
	public UnitTag TagUnit
	{
		get
		{
			return UnitTag.TransformButSheep;
		}
	}
	
	public void UnitAction(MonoBehaviour _mb)
	{
		// Ignored while the switch is already pressed or once showBlock is set, so only one sheep
		// holds it at a time.
		if(UnitActive && !wait && !showBlock)
		{
			if(_mb is CharacterSheep)
			{
				sheep							= (CharacterSheep)_mb;
				sheep.Sit						= true;
				DownBut							= true;
			}
		}
	}
	
	public bool DownBut
	{
		set
		{
			// getDown mirrors wait publicly. The switch sound plays on both press and release, and
			// a release forgets the seated sheep.
			wait							= value;
			getDown							= value;
			
			if(!value)
			{
				sheep						= null;
			}
	
			Sound.Play(ControllerAudio.thisLink.clipFloorSwitch);
		}
	}
	
	#endregion
	#region IUnitMapShow
	
	public GameObject Go
	{
		get
		{
			return gameObject;
		}
	}
	
	private bool ShowPartile
	{
		set
		{
			// With an existing effect, only its renderers are toggled. Without one, true creates
			// the effect at this position and false does nothing.
			if(_particleFx != null)
			{
				ParticleRenderer[] particles 		= _particleFx.GetComponentsInChildren<ParticleRenderer>();
			
				foreach(ParticleRenderer part in particles)
				{
					part.renderer.enabled			= value;
				}
			}
			else
			{
				if(value)
				{
					_particleFx						= (GameObject) Instantiate(particleFx, transform.position, new Quaternion());
				}
			}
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
			// Keeps the floor state for this position in step with the active flag.
			MapFloor.Set(transform.position, value);
			ShowPartile							= value;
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
			return ShowFxLayer.First;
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
			_show					= value;
			
			// GetComponentsInChildren includes this object's own transform, so its renderer is
			// toggled along with those of its children.
			Transform[] but			= GetComponentsInChildren<Transform>();
			
			foreach(Transform gameBut in but)
			{
				if(gameBut.renderer != null)
				{
					gameBut.renderer.enabled = value;
				}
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
