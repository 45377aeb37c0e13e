/*
 * Contract for map units that expose their object, visibility, active state, effect style, layer
 * and starting scale.
 */
using UnityEngine;








public interface IUnitMapShow
{
	GameObject Go
	{
		get;
	}
	
	bool UnitActive
	{
		get;
		set;
	}
	
	ShowFxTip GetFxTip
	{
		get;
	}
	
	ShowFxLayer GetFxLayer
	{
		get;
	}
	
	bool Show
	{
		get;
		set;
	}
	
	bool NoRemoveShowList
	{
		get;
	}
	
	Vector3 StartLocalScale
	{
		get;
	}
}
