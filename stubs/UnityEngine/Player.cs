// Stands in for the Unity engine: the player loop that a host drives (scenes, prefabs, frames, input, destroy, quit).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Each frame advances game time by this fixed step times the time scale, and real time by
		/// the step alone. In Unity, frame length follows the wall clock instead.
		/// </summary>
		public const float FrameTime = 0.02f;
		public static string PrefsFile;
		public static string DataPath;
		public static Vector3 MousePosition { get; set; }
		public static List<string> Labels { get; } = new List<string>();
		public static event Action<string> Log;
		public static bool Quitted { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return live.ToArray(); } }

		#region State
		internal static List<GameObject> live = new List<GameObject>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int building; // 1 while a scene is built, 2 while a template is built
		internal static List<Component> pendingAwake = new List<Component>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
		static string loadName;
		static int loadDelay;
		internal static bool quitPending, quitCancelled;
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static bool nextDown, nextUp;
		static GameObject target, nextTarget;
		internal static GameObject pressed; // the last object the mouse was pressed on
		static double fixedTime;
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		#endregion

		static Player() { Reset(); }

		public static void Reset()
		{
			foreach (GameObject g in live) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			live.Clear(); scenes.Clear(); resources.Clear(); pendingAwake.Clear(); destroyQueue.Clear(); timedDestroy.Clear();
			building = 0; loadName = null; quitPending = quitCancelled = false; Quitted = false;
			Time.deltaTime = Time.realtimeSinceStartup = Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; fixedTime = 0;
			Input.keys.Clear(); nextKeys.Clear(); Input.down = Input.up = Input.held = nextDown = nextUp = false;
			target = nextTarget = pressed = null; MousePosition = Vector3.zero;
			Screen.width = 800; Screen.height = 600; Screen.fullScreen = false; Screen.pending = null;
			Application.loadedLevelName = "";
			GUI.nextName = GUI.focused = GUI.typed = null; Labels.Clear();
			PlayerPrefs.Load();
			// A fixed seed makes every reset replay the same random numbers. Unity seeds its
			// generator differently at each start.
			Random.rnd = new System.Random(1);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		public static GameObject Template(Func<GameObject> build)
		{
			int was = building;
			building = 2;
			GameObject root = build();
			building = was;
			return root;
		}

		public static void LoadScene(string name) { Load(Scene(name), name); }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }
		public static void MouseDown(GameObject target) { nextDown = true; nextTarget = target; }
		public static void MouseUp() { nextUp = true; }
		public static void Click(GameObject target) { MouseDown(target); Frame(); MouseUp(); Frame(); }
		public static void Type(string text) { GUI.typed = text; }

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3); n > 0; n--) Frame();
		}

		public static void Frame()
		{
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;
			float dt = Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += dt;
			Input.keys = nextKeys; nextKeys = new HashSet<KeyCode>();
			Input.down = nextDown; Input.up = nextUp; target = nextTarget;
			if (nextDown) { Input.held = true; pressed = nextTarget; }
			if (nextUp) Input.held = false;
			nextDown = nextUp = false; nextTarget = null;
			if (Screen.pending != null)
			{
				Screen.width = Screen.pending.Value.width; Screen.height = Screen.pending.Value.height;
				Screen.fullScreen = Screen.pendingFull; Screen.pending = null;
			}
			Each(null);
			for (fixedTime += dt; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime)
			{
				Time.deltaTime = FrameTime;
				Each("FixedUpdate");
				foreach (GameObject g in live.ToArray()) if (g.rigidbody != null) g.rigidbody.Step();
			}
			Time.deltaTime = dt;
			// The object that gets OnMouseDown is the one passed to MouseDown. Unity instead finds
			// it by casting a ray from the mouse against colliders.
			if (Input.down && target != null)
				foreach (Component c in target.components.ToArray()) if (c is MonoBehaviour) Call(c, "OnMouseDown");
			Each("Update");
			Each("LateUpdate");
			Labels.Clear();
			Each("OnGUI");

			while (destroyQueue.Count > 0) { Object o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
			foreach (KeyValuePair<Object, float> kv in timedDestroy.ToArray())
				if (kv.Value <= Time.time) { timedDestroy.Remove(kv); DestroyNow(kv.Key); }
			if (loadName != null && loadDelay-- == 0) { string n = loadName; loadName = null; Load(scenes[n], n); }
			if (quitPending)
			{
				quitPending = quitCancelled = false;
				foreach (MonoBehaviour b in Scripts()) Call(b, "OnApplicationQuit");
				if (!quitCancelled) { Quitted = true; Tell("quit"); }
			}
		}

		#region Engine side
		static Action Scene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Unknown scene: " + name);
			return build;
		}

		internal static void RequestLoad(string name, int delay) { Scene(name); loadName = name; loadDelay = delay; }

		// All but DontDestroyOnLoad objects go; the scene's objects are built, then every new script gets Awake.
		static void Load(Action build, string name)
		{
			foreach (GameObject g in live.ToArray()) if (g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
			Application.loadedLevelName = name;
			Tell("scene " + name);
			building = 1;
			build();
			building = 0;
			List<Component> list = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in list) Awake(c);
		}

		internal static void Tell(string line) { if (Log != null) Log(line); }

		internal static void Awake(Component c)
		{
			if (building == 1) pendingAwake.Add(c);
			else if (c is MonoBehaviour) Call(c, "Awake");
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in live) foreach (Component c in g.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// Start first for a script that has not started; then the method, for enabled scripts.
		static void Each(string method)
		{
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.destroyed || !b.enabled) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (method != null) Call(b, method);
			}
		}

		// As Unity does: by name, private and protected too, a base class's method when the script has none.
		static void Call(Component c, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((c.GetType(), name), out m))
			{
				for (System.Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				methods[(c.GetType(), name)] = m;
			}
			// An exception thrown by a script leaves Frame at once. Unity logs such an exception
			// and goes on with the other scripts.
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if ((object)g != null)
			{
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				g.transform.SetParent(null, false);
				live.Remove(g);
				foreach (Component k in g.components.ToArray()) DestroyNow(k);
			}
			else if ((object)c != null)
			{
				if (c is MonoBehaviour) Call(c, "OnDestroy");
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
		#endregion
	}
}
