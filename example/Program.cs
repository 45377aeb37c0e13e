/*
 * The console host: it does Unity's part. PlayerPrefs live in prefs.txt and Application.dataPath
 * is the folder Data (its Logo/logo1.jpg .. logo10.jpg are shown first), both in the folder it runs
 * from. It starts the first scene, then runs the commands read from standard input, one a line, and
 * prints what the player would see and hear. Commands runs the same commands for the tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		static void Main()
		{
			Player.PrefsFile = Path.GetFullPath("prefs.txt");
			Player.DataPath = Path.GetFullPath("Data");
			Player.Reset();
			Game.Setup();
			Console.Write(Commands.Start());
			string line;
			while (!Player.Quitted && (line = Console.ReadLine()) != null && line.Trim() != "quit") Console.Write(Commands.Run(line));
		}
	}

	// The player's commands: wait S, click NAME, down NAME, mouse X Y, up, cell X Z, drag X Z X2 Z2, key NAME, type TEXT, show.
	public static class Commands
	{
		static readonly StringBuilder output = new StringBuilder();
		static readonly Dictionary<string, int> arguments = new Dictionary<string, int> { { "wait", 1 }, { "click", 1 }, { "down", 1 }, { "mouse", 2 }, { "up", 0 }, { "cell", 2 }, { "drag", 4 }, { "key", 1 }, { "type", 1 }, { "show", 0 } };

		// Loads the first scene and runs it until its first logo picture, or else the scene after it, has faded in;
		// returns what it printed and `show`.
		public static string Start()
		{
			return Capture(() =>
			{
				Player.LoadScene("Logo");
				for (int i = 0; i < 3000 && (Application.loadedLevelName == "Logo" && Find("Logo").renderer.material.mainTexture == null || Application.loadedLevelName == "Loading" || ControllerScenes.AlphaPlaying); i++) Player.Frame();
				output.Append(Show());
			});
		}

		// Runs one command line; returns what it printed (scene changes, opened URLs, screenshots and the quit included).
		public static string Run(string line)
		{
			return Capture(() =>
			{
				string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				int n;
				if (a.Length == 0 || !arguments.TryGetValue(a[0], out n) || a.Length <= n)
				{
					output.AppendLine("commands: wait S, click NAME, down NAME, mouse X Y, up, cell X Z, drag X Z X2 Z2, key NAME, type TEXT, show, quit");
					return;
				}
				GameObject o = a.Length > 1 ? Find(a[1]) : null;
				switch (a[0])
				{
					case "wait": Player.Run(F(a[1])); break;
					case "click": if (Over(o)) Player.Click(o); break;
					case "down": if (Over(o)) { Player.MouseDown(o); Player.Frame(); } break;
					case "mouse": Player.MousePosition = new Vector3(F(a[1]), F(a[2]), 0); Player.Run(0.2f); break;
					case "up": Player.MouseUp(); Player.Frame(); break;
					case "cell": Cell(a[1], a[2]); Player.Click(null); Player.Frame(); break;
					case "drag": Cell(a[1], a[2]); Player.MouseDown(null); Player.Frame(); Cell(a[3], a[4]); Player.MouseUp(); Player.Frame(); Player.Frame(); break;
					case "key": KeyCode k; Enum.TryParse(a[1], true, out k); Player.PressKey(k); Player.Frame(); break;
					case "type": Player.Type(line.Trim().Substring(5)); Player.Frame(); break;
					case "show": output.Append(Show()); break;
				}
			});
		}

		// The scene, the music and its volume, the sounds since the last show, the screen, every visible object by name
		// with its text (and picture), and the GUI labels.
		public static string Show()
		{
			StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			GameObject music = Player.Objects.FirstOrDefault(g => g.GetComponent<Music>() != null);
			AudioSource a = music != null ? music.audio : null;
			s.AppendLine(a != null && a.clip != null && a.isPlaying ? "music " + a.clip.name + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) : "music none");
			GameObject sound = Player.Objects.FirstOrDefault(g => g.GetComponent<Sound>() != null);
			if (sound != null) { foreach (AudioClip c in sound.audio.oneShots) s.AppendLine("sound " + c.name); sound.audio.oneShots.Clear(); }
			s.AppendLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window"));
			HashSet<Transform> rows = new HashSet<Transform>();
			foreach (GameObject g in Player.Objects.Where(Visible))
			{
				Transform p = g.transform.parent;
				if (Digit(g) && p != null)
				{
					if (rows.Add(p)) s.AppendLine(p.name + " " + string.Concat(p.Cast<Transform>().Where(c => Digit(c.gameObject) && Visible(c.gameObject)).OrderBy(c => c.localPosition.x).Select(c => c.name[0])));
					continue;
				}
				s.Append(g.name);
				TextMesh t = g.GetComponent<TextMesh>();
				if (t != null) s.Append(" " + t.text);
				MeshFilter f = g.GetComponent<MeshFilter>();
				if (f != null && f.mesh != null && !string.IsNullOrEmpty(f.mesh.name)) s.Append(" " + f.mesh.name);
				Material m = g.renderer.material;
				if (m != null && m.mainTexture != null) s.Append(" " + m.mainTexture.name);
				if (g.GetComponent<Moving>() != null) s.Append(" at " + Mathf.RoundToInt(g.transform.position.x) + "," + Mathf.RoundToInt(g.transform.position.z));
				PanelButtonScroll sc = g.GetComponent<PanelButtonScroll>();
				if (sc != null) s.Append(" " + sc.GetScrollLevel.ToString("0.00", CultureInfo.InvariantCulture) + " at x " + Mathf.RoundToInt(Camera.main.WorldToScreenPoint(g.transform.position).x));
				PanelButton b = g.GetComponent<PanelButton>();
				s.AppendLine(b != null && b.blocked ? " [blocked]" : "");
			}
			foreach (string l in Player.Labels) s.AppendLine("label " + l);
			return s.ToString();
		}

		// The live object of that name, or null.
		public static GameObject Find(string name)
		{
			return Player.Objects.FirstOrDefault(g => g.name == name);
		}

		static bool Visible(GameObject g) { return g.renderer != null && g.renderer.enabled; }

		static bool Digit(GameObject g) { return char.IsDigit(g.name[0]) && (g.name.Length == 1 || g.name.EndsWith("(Clone)")); }

		// Puts the mouse over the object, as a player would before pressing on it; false (and says so) when there is none.
		static bool Over(GameObject o)
		{
			if (o == null) { output.AppendLine("no such object"); return false; }
			Player.MousePosition = Camera.main.WorldToScreenPoint(o.transform.position);
			return true;
		}

		// Puts the mouse over board cell x,z and lets a frame see it there.
		static void Cell(string x, string z)
		{
			Player.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(F(x), 0, F(z)));
			Player.Frame();
		}

		static float F(string s) { float f; float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); return f; }

		static string Capture(Action run)
		{
			output.Clear();
			Action<string> log = l => output.AppendLine(l);
			Player.Log += log;
			try { run(); }
			finally { Player.Log -= log; }
			return output.ToString();
		}
	}
}
