/*
 * Marks its floor tiles as walkable and registers itself on the second tile, where arriving
 * characters are stopped. Once every sheep still in play has stopped, the finish scene loads.
 */
using UnityEngine;

public class ExitFromUFO : MonoBehaviour, IUnit, IUnitAction
{
	public Transform[] floors;
	private int stopSheep=0;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start()
	{
		foreach(Transform f in floors)
		{
			int x = Mathf.RoundToInt(f.position.x), z = Mathf.RoundToInt(f.position.z);
			MapFloor.Set(new Vector3(x, 0, z), true);
		}
		
		// floors needs at least two entries, because index 1 is the tile that holds the action.
		int _x = Mathf.RoundToInt(floors[1].position.x), _z = Mathf.RoundToInt(floors[1].position.z);
		Map.instance.AddData(_x, _z, this);
	}

	public void UnitAction(MonoBehaviour _mb)
	{
		Character c = _mb as Character;
		if(c != null)
		{
			c.Stop = true;
			LightFlashFX.Create(c.RetVector3, new Color(0, 0, 1), 15);
			stopSheep++;
			// The target is the total number of sheep minus the removed ones, so with 5 sheep and
			// 1 removed, the level finishes when the fourth sheep stops.
			if(stopSheep == GlobalBase.instance.SheepsCount - GlobalBase.instance.SheepCountRemove) 	ControllerScenes.LevelLoad(Scenes.FinishGame, false, false);
		}
	}
	
	public UnitTag TagUnit 
	{ get{ return UnitTag.ExitFromUFO; } }
}
