/*
 * Keeps a single shared map object, created on first access to `instance`, that stores per-cell
 * data keyed by `Vector3(x, 0, z)`. Because y is always 0, the integer x/z pair is what identifies
 * a cell. `Data`, `AddData` and `DelData` read, insert and remove units in `data`. Lookups of
 * absent cells return null. Inserting into an occupied cell keeps the existing unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour
{
	public Dictionary<Vector3, IUnit> data = new Dictionary<Vector3, IUnit>();

	public Dictionary<Vector3, bool> floor = new Dictionary<Vector3, bool>();

	public Dictionary<Vector3, MonoBehaviour> floorMonoBeh = new Dictionary<Vector3, MonoBehaviour>();

	/// <summary>
	/// Four separate cell-to-flag tables, indexed 0–3 and keyed like `data`.
	/// </summary>
	public Dictionary<Vector3, bool>[] fence = new Dictionary<Vector3, bool>[]
	{
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>()
	};

	public Dictionary<Vector3, bool>[] hideFence = new Dictionary<Vector3, bool>[]
	{
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>(),
		new Dictionary<Vector3, bool>()
	};

	private static Map _instance;

	public static Map instance
	{
		get
		{
			// The first access creates a new "MapData" GameObject and attaches this component.
			// Later calls return that same instance.
			if (Map._instance == null)
			{
				Map._instance = new GameObject("MapData").AddComponent<Map>();
			}
			return Map._instance;
		}
	}

	private void Awake()
	{
		base.useGUILayout = false;
	}

	public IUnit Data(int x, int z)
	{
		Vector3 key = new Vector3(x, 0f, z);
		if (this.data.ContainsKey(key))
		{
			return this.data[key];
		}
		return null;
	}

	/// <summary>
	/// Adding to an occupied cell does nothing, so the first unit stored there is kept and no
	/// exception is thrown.
	/// </summary>
	public void AddData(int x, int z, IUnit dataMap)
	{
		Vector3 key = new Vector3(x, 0f, z);
		if (!this.data.ContainsKey(key))
		{
			this.data.Add(key, dataMap);
		}
	}

	/// <summary>
	/// Removing an empty cell is a no-op.
	/// </summary>
	public void DelData(int x, int z)
	{
		Vector3 key = new Vector3(x, 0f, z);
		if (this.data.ContainsKey(key))
		{
			this.data.Remove(key);
		}
	}
}
