/*
 * Keeps a static registry of Character objects and answers proximity queries against it by
 * scanning the list in order. Awake must run before any Add, Del or Scan, because it creates the
 * list. Each Scan returns the first match in registration order, not the nearest one, and returns
 * null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyCollision: MonoBehaviour
{
	static private List<Character> listMove;
	static private Character[] retMove, addMove;
	
	void Awake()
	{
		listMove = new List<Character>();
		useGUILayout = false;
	}
	
	static public void Add(Character m)
	{
		listMove.Add(m);
	}
	
	static public void Del(Character m)
	{
		listMove.Remove(m);
	}
	
	/// <summary>
	/// Returns the first registered character that has the given tag, is not m's own GameObject,
	/// and lies within radius (inclusive).
	/// </summary>
	static public Character Scan(Character m, string teg, float radius)
	{
		foreach(Character _m in listMove)
		{
			if(_m.gameObject.tag == teg)
			if(m.gameObject != _m.gameObject)
			if(Vector3.Distance(m.RetVector3, _m.RetVector3) <= radius)
			{
				return _m;	
			}
		}
		return null;
	}
	
	static public Character Scan(Vector3 pos, float radius)
	{
		foreach(Character _m in listMove)
		{
			if(Vector3.Distance(pos, _m.RetVector3) <= radius)
			{
				return _m;	
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same test as the tagged Scan, but the candidate must also have the same Direction as m.
	/// </summary>
	static public Character ScanToMove(Moving m, string teg, float radius)
	{
		foreach(Character _m in listMove)
		{
			if(_m.gameObject.tag == teg)
			if(m.gameObject != _m.gameObject)
			if(m.Direction == _m.Direction)
			if(Vector3.Distance(m.RetVector3, _m.RetVector3) <= radius)
			{
				return _m;	
			}
		}
		return null;
	}
}
