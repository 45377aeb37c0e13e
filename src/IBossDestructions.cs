/*
 * Contract for units that can be destroyed and expose their transform.
 */
using UnityEngine;

public interface IBossDestructions 
{
	void Destruction();
	
	Transform TransformUnit
	{
		get;
	}
}
