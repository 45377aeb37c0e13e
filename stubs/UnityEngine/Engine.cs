// Stands in for the Unity engine: time, input, screen, application, player prefs, resources, WWW and the immediate GUI.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return Player.FrameTime; } }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>
		/// An auto-property, so it reads 0 until something sets it, while Unity's time scale starts
		/// at 1.
		/// </summary>
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Internal here, so game scripts cannot read it, while Unity's Time.time is a public
		/// read-only property.
		/// </summary>
		internal static float time;
	}

	public enum KeyCode { None = 0, Escape = 27, F11 = 292 }

	// This frame's input; Player turns what the host gave since the last frame into it.
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool down, up, held;
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool anyKeyDown { get { return keys.Count > 0 || down; } }
		public static Vector3 mousePosition { get { return Player.MousePosition; } }
		/// <summary>
		/// Only the left button, 0, ever reports in this stub, so buttons 1 and 2 always give
		/// false; Unity reports the right and middle buttons as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	// A stand-in display; some of its modes lie outside the game's aspect range.
	public static class Screen
	{
		/// <summary>
		/// A fixed list of width and height pairs, which resolutions takes two at a time; Unity
		/// instead reports the modes the monitor supports.
		/// </summary>
		static readonly int[] modes = { 640, 480, 800, 600, 1024, 768, 1152, 864, 1280, 720, 1280, 800, 1280, 1024, 1366, 768, 1440, 900, 1600, 900, 1680, 1050, 1920, 1080, 1920, 1200, 2560, 1080 };
		internal static Resolution? pending;
		internal static bool pendingFull;
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool fullScreen { get; internal set; }
		public static Resolution[] resolutions
		{
			get
			{
				Resolution[] r = new Resolution[modes.Length / 2];
				for (int i = 0; i < r.Length; i++) { r[i].width = modes[2 * i]; r[i].height = modes[2 * i + 1]; }
				return r;
			}
		}
		// Takes effect on the next frame.
		public static void SetResolution(int width, int height, bool fullscreen) { pending = new Resolution { width = width, height = height }; pendingFull = fullscreen; }
	}

	public static class Application
	{
		public static string dataPath { get { return Player.DataPath; } }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Player.RequestLoad(name, 0); }
		public static void LoadLevelAsync(string name) { Player.RequestLoad(name, 1); }
		public static void Quit() { Player.quitPending = true; }
		public static void CancelQuit() { Player.quitCancelled = true; }
		/// <summary>
		/// Opens nothing: the url only goes to Player.Tell, while Unity opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Player.Tell("url " + url); }

		// Writes a blank PNG of the screen size.
		public static void CaptureScreenshot(string filename)
		{
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
				for (int y = 0; y < Screen.height; y++) z.Write(new byte[1 + 3 * Screen.width]);
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
			header[8] = 8;
			header[9] = 2;
			using (FileStream f = File.Create(filename))
			{
				f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(f, "IHDR", header);
				Chunk(f, "IDAT", data.ToArray());
				Chunk(f, "IEND", new byte[0]);
			}
			Player.Tell("screenshot " + filename);
		}

		static void Chunk(Stream f, string type, byte[] data)
		{
			byte[] b = new byte[8];
			byte[] t = Encoding.ASCII.GetBytes(type);
			BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
			BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(4), ~Crc(Crc(~0u, t), data));
			f.Write(b, 0, 4);
			f.Write(t);
			f.Write(data);
			f.Write(b, 4, 4);
		}

		static uint Crc(uint c, byte[] data)
		{
			foreach (byte x in data)
			{
				c ^= x;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c;
		}
	}

	// Kept in the plain text file Player.PrefsFile, one "key<TAB>type<TAB>value" a line, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		internal static void Load()
		{
			prefs.Clear();
			if (Player.PrefsFile == null || !File.Exists(Player.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(Player.PrefsFile))
			{
				string[] p = line.Split('\t');
				prefs[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		static void Save()
		{
			if (Player.PrefsFile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in prefs)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(Player.PrefsFile, lines);
		}

		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		static void Set(string key, object value) { prefs[key] = value; Save(); }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; Player.resources.TryGetValue(path, out o); return o; }
	}

	// Loads from file:// urls only; the texture holds the image file's bytes and is named after it.
	public sealed class WWW
	{
		string path;
		public WWW(string url) { path = url.Substring("file://".Length); }
		public Texture2D texture { get { return new Texture2D { name = Path.GetFileName(path), data = File.ReadAllBytes(path) }; } }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	// Records what is drawn; the focused text field returns what the host typed.
	public static class GUI
	{
		internal static string nextName, focused, typed;

		public static void Label(Rect position, string text, GUIStyle style) { Player.Labels.Add(text); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (typed != null && nextName != null && nextName == focused)
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
			}
			nextName = null;
			Player.Labels.Add(text);
			return text;
		}

		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focused = name; }
	}
}
