/*
 * Spins its object about its local X axis at speed degrees per second of scaled time.
 */
using UnityEngine;

public class ParticleRotate : MonoBehaviour
{
	Transform _transform;
	public float speed = 150;
	
	#region __________
	
	private void Awake()
	{
		useGUILayout = false;
	}
	
	#region __________
	
	void Start ()
	{
		_transform = transform;
	}
	
	#endregion
	
	#region __________
	
	void Update ()
	{
		_transform.Rotate(Vector3.right*speed*Time.deltaTime);
	}
	
	#endregion
	
	#endregion
}
