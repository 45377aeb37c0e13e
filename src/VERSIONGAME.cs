/*
 * Add creates a persistent overlay, kept across scene loads, that scrolls a not-for-release label
 * along the bottom of the screen at 30 pixels per second. The label wraps back to the left once it
 * passes the right edge. If the current date falls outside a fixed window, the text turns red.
 * After a random whole number of seconds from 120 to 179, the application then opens a web page
 * and quits.
 */
using UnityEngine;

public class VersionGame : MonoBehaviour
{
	static float sx = 270;
	static float sy = 30;
	static float moveT = -270;
	GUIStyle style;
	System.DateTime date = new System.DateTime();
	int year;
	int month;
	bool boom;
	float timeB;
	
	void Awake ()
	{
		style = new GUIStyle();
		style.normal.textColor = new Color(1,1,1);
		style.fontSize = 20;
		 
		date = System.DateTime.Now;
		year = date.Year;
		month = date.Month;
		
		if(month < 7 || month > 9 || year != 2011){
			boom = true;
			timeB = Random.Range(120, 180);
			style.normal.textColor = new Color(1,0,0);
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	void Update ()
	{
		moveT += ControllerGamePause.deltaTime*30;
		if(moveT > Screen.width){
			moveT = -sx;
		}
		
		if(boom){
			timeB -= ControllerGamePause.deltaTime;
			if(timeB <= 0){
				boom = false;
				Application.OpenURL("http://www.game-studio.example/");
				Application.Quit();
			}
		}
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(moveT, Screen.height-sy, sx,sy), "This version is not for release!", style);
	}
	
	public static void Add()
	{
		new GameObject("_Version_").AddComponent<VersionGame>();
	}
}
