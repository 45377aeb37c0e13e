/*
 * Holds music clips assigned in the Inspector, per mode and per level, and exposes them through
 * the static thisLink set in Awake. A later instance's Awake replaces that reference.
 */
using UnityEngine;

public class ControllerMusic : MonoBehaviour
{
	// Клипы
	public AudioClip BossMusic;
	public AudioClip GameOver;
	public AudioClip MenuMusic;
	public AudioClip ModeCheckpointMusic;
	public AudioClip ModeEscapeMusic;
	public AudioClip ModeMaseMusic;
	public AudioClip TimeEnd;
	public AudioClip Win;
	public AudioClip EndGame;
	
	public AudioClip LevelMusic1;
	public AudioClip LevelMusic2;
	public AudioClip LevelMusic3;
	public AudioClip LevelMusic4;
	public AudioClip LevelMusic5;
	public AudioClip[] LevelMusic;
	
	[HideInInspector]
	public static ControllerMusic thisLink; // Ссылка

	#region __________
	// Создание ссылки _this
	void Awake ()
	{
		thisLink = this;
		useGUILayout = false;
	}

	#endregion
}
