/*
 * The floor of the board: which cells a character can stand on (Map.instance.floor, one entry a
 * cell), and the turn that keeps a character on it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MapFloor {
	public static void Set (Vector3 position, bool on) {
		Map.instance.floor [new Vector3 (Mathf.RoundToInt (position.x), 0, Mathf.RoundToInt (position.z))] = on;
	}

	public static bool FloorIs (int x, int z) {
		return Is (Map.instance.floor, new Vector3 (x, 0, z));
	}

	// keeps the direction when the next cell has floor and no fence, else turns to the first that has
	public static bool FloorTurn (Moving character) {
		return MapFence.Turn (character, true);
	}

	public static bool Is (Dictionary<Vector3, bool> map, Vector3 cell) {
		bool on;
		return map.TryGetValue (cell, out on) && on;
	}
}
