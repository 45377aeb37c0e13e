/*
 * Destroys its GameObject timeDestroy seconds after Start.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
	public float timeDestroy;
	
	#region __________
	
	private void Awake()
	{
		useGUILayout = false; 
	}
	
	private void Start () {
		Destroy(gameObject, timeDestroy);
	}
	
	#endregion
}
