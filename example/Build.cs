/*
 * Small helpers that the host's scene and prefab builders share: named objects placed under a
 * parent, scripts added with their fields set, and blank placeholder meshes, materials and clips
 * standing in for the art and sound that are not in the source.
 */
using System;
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
	}
}
