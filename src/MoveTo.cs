/*
 * Lists the four movement directions, plus zero for no movement.
 */
using UnityEngine;

public enum MoveTo
{
	up, right, down, left, zero
}
