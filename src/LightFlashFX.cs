/*
 * Spawns a brief point-light flash. Create builds a GameObject with a Light of the given color and
 * range at a position, then adds this component. Its Update destroys the object once more than
 * 0.05 seconds of scaled time have passed.
 */
using UnityEngine;

public class LightFlashFX : MonoBehaviour
{
	
	private const float TIME = 0.05f;
	private float time;
	
	#region __________
	
	private void Awake()
	{
		useGUILayout = false;
	}
	
	#region __________
	
	// Update is called once per frame
	void Update ()
	{
		if(time > TIME)
			Destroy(gameObject);
		time += Time.deltaTime;
	}
	
	#endregion
	
	#region __________
	
	// Создать объект вспышки света
	public static void Create(Vector3 v, Color color, float range)
	{
		GameObject o = new GameObject("LightFlashFX");
		o.AddComponent<Light>().type = LightType.Point;
		
		o.light.color = color;
		o.light.range = range;
		
		o.transform.position = v;
		
		o.AddComponent<LightFlashFX>();
	}
	
	#endregion
	
	#endregion
}
