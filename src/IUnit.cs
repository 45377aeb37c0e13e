using UnityEngine;

/// <summary>
/// Contract giving each unit a read-only UnitTag that identifies its kind.
/// </summary>
public interface IUnit 
{
	UnitTag TagUnit
	{
		get;
	}
}
