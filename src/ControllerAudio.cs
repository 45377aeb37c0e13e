/*
 * Holds sound clips assigned in the Inspector and exposes them through the static thisLink set in
 * Awake. Other scripts then read clips through it, as in ControllerAudio.thisLink.clipTimeBeep. A
 * later instance's Awake replaces the reference.
 */
using UnityEngine;

public class ControllerAudio : MonoBehaviour
{
	// Ссылка
	public static ControllerAudio thisLink;
	
	public AudioClip clipArrowAdd; 
	public AudioClip clipArrowDelete; 
	public AudioClip clipArrowEnd; 
	public AudioClip clipLaserFire; 
	public AudioClip clipCameraZoom; 
	public AudioClip clipFinishShow; 
	public AudioClip clipFinishExp; 
	public AudioClip clipTeleportIn; 
	public AudioClip clipEnemyFly; 
	public AudioClip clipShowLevelBlock; 
	public AudioClip clipClickButton; 
	public AudioClip clipEnemyFlyDestroy; 
	public AudioClip clipEnemyAttack; 
	public AudioClip clipEnemyFall; 
	public AudioClip clipTeleportExit; 
	public AudioClip clipFenceOpen; 
	public AudioClip clipFloorFall; 
	public AudioClip clipTimeBeep; 
	public AudioClip clipFloorSwitch;
	public AudioClip clipRating;
	public AudioClip clipMineOn;
	public AudioClip clipEnergy;
	public AudioClip clipHowl; 
	public AudioClip clipSwitchLight;
	public AudioClip MineExplorer;
	public AudioClip clipFall;
	public AudioClip clipBossBlasterHowl;
	public AudioClip allEnergy;
	
	// Для_потешных_звуков
	public AudioClip[] clipsSheepFun;
	public AudioClip[] clipsSheepCry;
	
	// Звуки сами себя уничтожение :)
	public AudioClip[] clipsDestroyLevel;

	/// <summary>
	/// Awake runs before Start on objects loaded with the scene, so their Start methods can already
	/// use thisLink.
	/// </summary>
	private void Awake()
	{
		useGUILayout = false;
		thisLink = this;
	}
}
