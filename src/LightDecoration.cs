/*
 * Makes a light swing its color between its starting color and replaceColor, easing toward one
 * target per phase and then swapping.
 */
using UnityEngine;

[AddComponentMenu("TinyWorlds3D/Light Decoration")]
public class LightDecoration : MonoBehaviour 
{
	public Color replaceColor;
	public float speed = 1.0f;
	private Color startColor, lerpColor, toColor;
	private float time=0;
	private bool stadiaColor=false;
	
	void Awake()
	{
		useGUILayout = false;
	}
	
	void Start ()
	{
		startColor = light.color;
		lerpColor = startColor;
		toColor = replaceColor;
	}
	
	void Update ()
	{
		// A phase ends when time reaches 4, so at speed 1 a phase lasts about 4 seconds and at
		// speed 2 about 2 seconds.
		if(time < 4)
		{
			time += Time.deltaTime*speed;
			lerpColor = Color.Lerp(lerpColor, toColor, Time.deltaTime*speed);
			light.color = lerpColor;
		}
		else
		{
			if(!stadiaColor) toColor = startColor;
			else toColor = replaceColor;
			time = 0;
			stadiaColor = !stadiaColor;
		}
	}
}
