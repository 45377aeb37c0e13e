/*
 * Contract for units that react to blaster contact and carry a target flag.
 */
using UnityEngine;

public interface IBlaster 
{
	void BlasterContact();
	
	bool TargetBlaster
	{
		set;
		get;
	}
}
