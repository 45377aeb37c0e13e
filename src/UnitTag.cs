/*
 * Assigns each kind of level unit a fixed integer tag, numbered without gaps from 0 to 23, so
 * kinds can be stored as numbers.
 */
using UnityEngine;

public enum UnitTag
{
	Floor					= 0,
	ArrowPlayer				= 1,
	ArrowRotate				= 2,
	ArrowTo1				= 3,
	ArrowTo2				= 4, 
	ArrowTo4				= 5,
	Mine					= 6,
	Teleport				= 7,
	TeleportOne				= 8,
	TransformButPlayer		= 9,
	TransformButSheep		= 10,
	FlyEnemyBut				= 11,
	FlyEnemyBase			= 12,
	Laser					= 13,
	FloorFall				= 14,
	TeleportExitLevel		= 15,
	ChickPoint				= 16,
	FenceOpen				= 17,
	Decoration				= 18,
	FastMove				= 19,
	Fence					= 20,
	Blaster					= 21,
	EnemyFly				= 22,
	/// <summary>
	/// Highest value; a tag added after it would take 24.
	/// </summary>
	ExitFromUFO				= 23
}
