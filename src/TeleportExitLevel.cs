/*
 * Level exit teleport: PlayFX starts a sequence in which an effect falls from above onto the
 * teleport, and when it reaches the ground the teleport is revealed and registered in its map
 * cell. PlayFX starts the sequence only once; Update then moves the falling effect each frame
 * until it sinks far below the ground and is destroyed. Through UnitAction, each arriving
 * Character is removed and scored. When finished plus removed sheep equal the total sheep count,
 * the level-completed panel opens.
 */
using UnityEngine;

public class TeleportExitLevel : MonoBehaviour, IUnit, IUnitAction
{
	
	
	
	private bool playFX = false;
	public GameObject FXShowing = null;
	public GameObject FXContact = null;
	
	/// <summary>
	/// Static handle set in Start; GetTeleport returns a separate reference that is assigned
	/// earlier, in Awake.
	/// </summary>
	public static TeleportExitLevel finsh = null;
	
	void Awake()
	{
		getTeleport = this;
		useGUILayout = false;
	}
	
	void Start()
	{
		_transform		= transform;
		finsh			= this;
	}
	
	void Update()
	{
		FXDrop();
	}
	
	
	/// <summary>
	/// The playFX guard means repeated calls replay neither the sound nor the drop.
	/// </summary>
	public void PlayFX()
	{
		if(playFX == false)
		{
			playFX		= true;
			fXDropPlay	= true;
			Sound.Play(ControllerAudio.thisLink.clipFinishShow);
		}
	}
	
	private static TeleportExitLevel getTeleport = null;
	
	public static TeleportExitLevel GetTeleport
	{
		get
		{
			return getTeleport;
		}
	}
	
	public UnitTag TagUnit
	{
		get
		{
			return UnitTag.TeleportExitLevel;
		}
	}
	
	
	private Transform _transform;
	private bool fXDropShowTeleport = false;
	private bool fXDropPlay			= false;
	private bool fXDropEndPlay		= false;
	private GameObject fXDropGo		= null;
	
	private void FXDrop()
	{
		if(fXDropPlay && !fXDropEndPlay)
		{
			if(fXDropGo == null)
			{
				// Spawned lazily on the first active frame at height 15, offset half a unit in X
				// and Z from the teleport.
				fXDropGo = (GameObject) Instantiate(FXShowing, new Vector3(_transform.position.x + 0.5f, 15f, _transform.position.z + 0.5f), new Quaternion());
			}
			
			float moveSpeed = 7f;
			
			// At 7 units per second the effect falls from 15 to -1.3 in about 2.3 seconds, and to
			// -10 in about 3.6 seconds.
			fXDropGo.transform.position = new Vector3(
				fXDropGo.transform.position.x, 
				fXDropGo.transform.position.y - moveSpeed * Time.deltaTime, 
				fXDropGo.transform.position.z);
			
			// Runs once, on the first frame the effect is below -1.3. It reveals the teleport
			// through Show and spawns the contact effect at ground level.
			if(fXDropShowTeleport == false)
			if(fXDropGo.transform.position.y < -1.3f)
			{
				Sound.Play(ControllerAudio.thisLink.clipFinishExp);
				Show			= true;
				fXDropShowTeleport	= true;
				Instantiate(FXContact, new Vector3(_transform.position.x, 0f, _transform.position.z), new Quaternion());
			}
			
			// The camera shakes on every frame while the effect is still above -1.3.
			if(fXDropGo.transform.position.y > -1.3f)
			{
			
				ControllerCamera.Shaking(Camera.main, 25f);
			}
			
			// Below -10 the effect is destroyed, and fXDropEndPlay stops all further drop
			// processing.
			if(fXDropGo.transform.position.y < -10f)
			{
				Destroy(fXDropGo);
				fXDropEndPlay		= true;
			}
		}
	}
	
	#region IUnitAction
	
	public void UnitAction(MonoBehaviour _mb)
	{
		Character chr = _mb as Character;
		
		if(chr != null)
		{
			GlobalBase.instance.SheepCountFinishh++;
			GlobalBase.instance.sheepInFinish = true;
			
			// Example: with 5 sheep, 1 removed and 3 already finished, this arrival makes 4 + 1 =
			// 5, which opens the completed panel.
			if(GlobalBase.instance.SheepCountFinishh + GlobalBase.instance.SheepCountRemove == GlobalBase.instance.SheepsCount)
			{
				PanelsController.linkGo.ShowPanelLevelCompleted();
			}
			
			chr.RemoveCharacter();
			
			Instantiate(ControllerObjectLoad.TeleportIn, new Vector3(_transform.position.x, 0.3f, _transform.position.z), new Quaternion());
			LightFlashFX.Create(new Vector3(_transform.position.x, 0.3f, _transform.position.z), new Color(0f,0f,1f), 15f);
			Sound.Play(ControllerAudio.thisLink.clipTeleportIn);
			ControllerScores.AddScores(ControllerScores.HowMuch.SheepFinish, _transform.position);
			Sound.Play(ControllerAudio.thisLink.clipsSheepFun);
		}
	}
	
	#endregion
	
	
	#region ЛАМПЫ
	
	/// <summary>
	/// Write-only. It toggles every Light, particle renderer and MeshRenderer on this object and
	/// its children, and on true it also runs TeleportOn.
	/// </summary>
	public bool Show
	{
		set
		{
			foreach(Light lite in GetComponentsInChildren<Light>())
			{
				lite.enabled			= value;
			}
			
			foreach(ParticleRenderer gameBut in GetComponentsInChildren<ParticleRenderer>())
			{
				gameBut.renderer.enabled = value;
			}
			
			foreach(MeshRenderer mesh in GetComponentsInChildren<MeshRenderer>())
			{
				mesh.enabled = value;
			}
			
			if(value)
			{
				TeleportOn();
			}
		}
	}
	
	private void TeleportOn()
	{
		// Удаляем стрелки под этим объектом
		int x, z;
		// The position is rounded to the nearest integer grid cell; for example, x 3.6 becomes 4.
		x = Mathf.RoundToInt(transform.position.x);
		z = Mathf.RoundToInt(transform.position.z);
		ArrowPlayer.ArrowRemove(x, z);
		
		// Регистрируем объект в массиве
		Map.instance.AddData(x, z, this);
	}
	
	
	#endregion
}
