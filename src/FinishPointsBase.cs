/*
 * Sequencer for the FinishPoints groups under it, each named with an integer. Start finds the
 * highest name, hides all exit teleports the groups list, and shows the main teleport only when
 * there are no groups and hideTeleportOnStart is off. While searchToShowPoint is raised, Update
 * activates the group whose name equals startNumberPoint. Once the number passes the highest name,
 * it plays the all-energy sound once.
 */
using UnityEngine;

public class FinishPointsBase : MonoBehaviour {
	
	public TeleportExitLevel teleport;
	public bool hideTeleportOnStart;
	
	FinishPoints[] listFinishPoints;
	/// <summary>
	/// Static so FinishPoints can advance it; Start resets both statics.
	/// </summary>
	public static int startNumberPoint;
	public static bool searchToShowPoint;
	int countFinishPoints;
	
	
	void Awake() {
		useGUILayout = false;
	}
	
	void Start() {
		listFinishPoints = GetComponentsInChildren<FinishPoints>();
		foreach(FinishPoints _fp in listFinishPoints) {
			// int.Parse throws if a group's name is not an integer.
			int _n = int.Parse(_fp.name);
			if (_n > countFinishPoints) countFinishPoints = _n;
			foreach(TeleportExitLevel te in _fp.shoeExitTeleorts) {
				te.Show = false;
			}
		}
		searchToShowPoint = true;
		startNumberPoint = 0;
		if (!hideTeleportOnStart && listFinishPoints.Length == 0) {
			teleport.Show = true;
		}
		else {
			teleport.Show = false;
		}
	}
	
	void Update() {
		ShowPoint();
	}
	
	void ShowPoint() {
		if (searchToShowPoint) {
			// Example: groups named 0, 1 and 2 give countFinishPoints 2. After group 2 is
			// finished, startNumberPoint becomes 3 and AllComlite runs.
			if (startNumberPoint <= countFinishPoints) {
				foreach(FinishPoints _fp in listFinishPoints) {
					if (int.Parse(_fp.name) == startNumberPoint) {
						_fp.AddPoint();
						searchToShowPoint = false;
					}
				}
			}
			else {
				AllComlite();
			}
		}
	}
	
	void AllComlite() {
		Sound.Play(ControllerAudio.thisLink.allEnergy);
		searchToShowPoint = false;
	}
}
