/*
 * Extends IUnit with an action called with the MonoBehaviour that triggers it.
 */
using UnityEngine;

interface IUnitAction : IUnit
{
	void UnitAction(MonoBehaviour _mb);
}
