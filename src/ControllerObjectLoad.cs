/*
 * Publishes prefabs assigned in the Inspector so other code can reach them without a scene
 * reference. Awake stores thisLink and copies most instance fields into matching static fields.
 * CharacterShadow, FXParticleSheepDead and Numbers have no static copy and are reached through
 * thisLink.
 */
using UnityEngine;

public class ControllerObjectLoad : MonoBehaviour
{
	public static ControllerObjectLoad thisLink; // Ссылка
	
	public Object plasma1;
	public Object plasma2;
	public Object arrowLight;
	public Object arrowClick;
	public Object arrowClickDel;
	public Object laser;
	public Object laserExplore;
	public Object laserFire;
	public Object mineExp;
	public Object teleportIn;
	public Object nomber3D;
	public Object fxBlaster;
	public Object fxExplorerBoss;
	public GameObject CharacterShadow;
	public GameObject FXParticleSheepDead;
	/// <summary>
	/// Starts with ten slots; values serialized from the Inspector replace this array.
	/// </summary>
	public Object[] Numbers = new Object[10];
	
	// Ссылки
	public static Object Plasma1;
	public static Object Plasma2;
	public static Object ArrowLight;
	public static Object ArrowClick;
	public static Object ArrowClickDel;
	public static Object Laser;
	public static Object LaserExplore;
	public static Object LaserFire;
	public static Object MineExp;
	public static Object TeleportIn;
	public static Object Nomber3D;
	public static Object FxBlaster;
	public static Object FxExplorerBoss;
	
	#region __________
	
	void Awake()
	{
		thisLink = this;
		
		Plasma1 = plasma1;
		Plasma2 = plasma2;
		ArrowLight = arrowLight;
		ArrowClick = arrowClick;
		ArrowClickDel = arrowClickDel;
		Laser = laser;
		LaserFire = laserFire;
		LaserExplore = laserExplore;
		MineExp = mineExp;
		TeleportIn = teleportIn;
		Nomber3D = nomber3D;
		FxBlaster = fxBlaster;
		FxExplorerBoss = fxExplorerBoss;
	
		useGUILayout = false; 
	}
	
	#endregion
}
