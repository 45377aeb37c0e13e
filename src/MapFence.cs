/*
 * The fences of the board: Map.instance.fence (fences) and Map.instance.hideFence (closed cells)
 * hold, one dictionary a side (MoveTo), the cells whose side is closed. A closed side is marked in
 * both cells it parts.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MapFence {
	// keep the way, else turn clockwise, counter-clockwise, back
	static readonly int[] turns = { 0, 1, 3, 2 };

	public static bool FenceIs (int x, int z, MoveTo to) {
		Vector3 cell = new Vector3 (x, 0, z);
		return MapFloor.Is (Map.instance.fence [(int)to], cell) || MapFloor.Is (Map.instance.hideFence [(int)to], cell);
	}

	// true when the way ahead is free, turning to the first free way when it is not
	public static bool FenceIsTurn (Moving character) {
		return Turn (character, false);
	}

	public static bool Turn (Moving character, bool floor) {
		foreach (int t in turns) {
			MoveTo to = (MoveTo)(((int)character.Direction + t) % 4);
			Vector3 s = Moving.StepTo [(int)to];
			if (!FenceIs (character.RetX, character.RetZ, to) && (!floor || MapFloor.FloorIs (character.RetX + (int)s.x, character.RetZ + (int)s.z))) {
				character.Direction = to;
				return true;
			}
		}
		return false;
	}

	#region Closed cells
	public static void HideFenceSet (int x, int z) {
		HideFence (x, z, true);
	}

	public static void HideFenceDel (int x, int z) {
		HideFence (x, z, false);
	}

	static void HideFence (int x, int z, bool on) {
		for (int i = 0; i < 4; i++) { Side (Map.instance.hideFence, x, z, (MoveTo)i, on); }
	}
	#endregion

	// side 'to' of cell x,z and the facing side of the next cell
	public static void Side (Dictionary<Vector3, bool>[] sides, int x, int z, MoveTo to, bool on) {
		Vector3 cell = new Vector3 (x, 0, z);
		sides [(int)to] [cell] = on;
		sides [((int)to + 2) % 4] [cell + Moving.StepTo [(int)to]] = on;
	}
}
