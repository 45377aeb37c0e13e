/*
 * Contract exposing a game object through a read-only property.
 */
using UnityEngine;

public interface IReturnGameObject 
{
	GameObject ReturnGameObject
	{
		get;
	}
}
