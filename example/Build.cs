/*
 * Small helpers that the host's scene and prefab builders share: named objects placed under a
 * parent, scripts added with their fields set, and blank placeholder meshes, materials and clips
 * standing in for the art and sound that are not in the source. The helpers marked "Shared (host-core)"
 * (the objects every scene holds, digit rows, buttons, texts) serve the menu and the level builders alike.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	static class Build
	{
		// An empty object named `name`, placed at the local position `pos` under `parent`.
		public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3))
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = pos;
			return go;
		}

		// A visible object: a blank mesh and a material named after it.
		public static GameObject Visual(string name, Transform parent = null, Vector3 pos = default(Vector3))
		{
			GameObject go = Obj(name, parent, pos);
			go.AddComponent<MeshFilter>().mesh = new Mesh();
			go.AddComponent<MeshRenderer>().material = new Material(name);
			return go;
		}

		// Adds the script T to `go` and lets `set` fill its fields, as a scene file would.
		public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		public static AudioClip Clip(string name) { return new AudioClip(name); }

		public static Material Mat(string name) { return new Material(name); }

		// Shared (host-core): blank meshes named field[0], field[1], ... for a mesh array field.
		public static Mesh[] Meshes(string field, int count)
		{
			Mesh[] m = new Mesh[count];
			for (int i = 0; i < count; i++) { m[i] = new Mesh(); m[i].name = field + "[" + i + "]"; }
			return m;
		}

		// Shared (host-core): the digit prefabs 0-9 (ControllerObjectLoad.Numbers), made by MenuScenes.Register.
		public static UnityEngine.Object[] Digits;

		// Shared (host-core): what every scene holds: the main camera carrying GameInitializing, ControllerGamePause,
		// ControllerAudio and ControllerMusic (placeholder clips named after their fields) and ControllerObjectLoad
		// (the digits; a level sets the rest), and the fade plane in front of it (ControllerScenes). Returns the camera.
		public static GameObject Common()
		{
			GameObject cam = Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<GameInitializing>();
			cam.AddComponent<ControllerGamePause>();
			Clips(cam.AddComponent<ControllerAudio>());
			Clips(cam.AddComponent<ControllerMusic>());
			Add<ControllerObjectLoad>(cam, o => o.Numbers = Digits);
			Add<ControllerScenes>(Visual("Fade", cam.transform, new Vector3(0, 0, 1)));
			return cam;
		}

		// Fills every AudioClip field of c with a clip named after it, and every AudioClip[] field with two.
		static void Clips(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
				else if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, new AudioClip[] { Clip(f.Name + "[0]"), Clip(f.Name + "[1]") });
		}

		// Shared (host-core): a row of digits (My3DGuiLineNumbers) with its template slot.
		public static My3DGuiLineNumbers Line(string name, Transform parent, Vector3 pos = default(Vector3))
		{
			GameObject go = Obj(name, parent, pos);
			return Add<My3DGuiLineNumbers>(go, l => { l.numberPos = Obj("Digit", go.transform).transform; l.space = 0.1f; });
		}

		// Shared (host-core): a fixed number of digit slots (My3DGuiNumber), right to left.
		public static My3DGuiNumber Number(string name, Transform parent, int slots, Vector3 pos = default(Vector3))
		{
			GameObject go = Obj(name, parent, pos);
			Transform[] t = new Transform[slots];
			for (int i = 0; i < slots; i++) t[i] = Obj("Digit", go.transform, new Vector3(-0.1f * i, 0, 0)).transform;
			return Add<My3DGuiNumber>(go, n => n.complectNumbers = t);
		}

		// Shared (host-core): a clickable button named `name` (a visible PanelButton of type T) with its ID.
		public static T Button<T>(string name, Transform parent, int id = 0, Vector3 pos = default(Vector3)) where T : PanelButton
		{
			return Add<T>(Visual(name, parent, pos), b => b.ID = id);
		}

		// Shared (host-core): a visible 3D text.
		public static TextMesh Text(string name, Transform parent, Vector3 pos = default(Vector3))
		{
			return Visual(name, parent, pos).AddComponent<TextMesh>();
		}
	}
}
