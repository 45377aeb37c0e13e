// Stands in for the Unity engine: objects, game objects, components, scripts, the Transform hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public string name
		{
			get { Component c = this as Component; return (object)c != null ? c.gameObject._name : _name; }
			set { Component c = this as Component; if ((object)c != null) c.gameObject._name = value; else _name = value; }
		}
		// Destroyed objects read as null, as in Unity.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Player.destroyQueue.Add(obj); }
		public static void Destroy(Object obj, float t) { Player.timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		/// <summary>
		/// Marks the root of the object's hierarchy, so passing a child, or a component on a child,
		/// keeps the whole tree across loads; Unity acts only on root objects and just warns when
		/// given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { GameObject go = target as GameObject ?? ((Component)target).gameObject; go.transform.Root().gameObject.dontDestroy = true; }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		#region Instantiate: the whole hierarchy, serialized fields copied, inner references remapped, then Awake
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(src, map, made);
			foreach (Component c in made) CopyFields(map[c], c, map);
			root.name = src.name + "(Clone)";
			root.transform.position = place ? position : src.transform.position;
			root.transform.rotation = place ? rotation : src.transform.rotation;
			if (!root.template) foreach (Component c in made) Player.Awake((Component)map[c]);
			return map[original];
		}

		// Clones s and its children; made collects the original components whose clones need their fields.
		static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localScale = s.transform.localScale;
			foreach (Component c in s.components)
				if (!(c is Transform)) { map[c] = g.Attach(c.GetType()); made.Add(c); }
			foreach (Transform child in s.transform)
			{
				GameObject cg = CloneTree(child.gameObject, map, made);
				cg.transform.SetParent(g.transform, false);
				cg.transform.localPosition = child.localPosition;
				cg.transform.localRotation = child.localRotation;
			}
			return g;
		}

		// Fields copied as Unity's serializer does: for engine types all of their state, for scripts the public fields of
		// serializable types; arrays and lists element by element.
		internal static void CopyFields(object dst, object src, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f, t)) f.SetValue(dst, Copy(f.GetValue(src), map));
		}

		internal static bool Serialized(FieldInfo f, Type owner)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			// Public readonly fields of scripts pass this test and are copied by Instantiate,
			// though Unity does not serialize readonly fields.
			return owner.Assembly == typeof(Object).Assembly || f.IsPublic && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			// Unlike Unity, a script field whose type is the game's own [Serializable] class or
			// struct does not count as serialized here, so Instantiate does not copy it and Attach
			// does not fill it when it is null.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == typeof(Object).Assembly || typeof(Object).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) { Object c; return map.TryGetValue((Object)v, out c) ? c : v; }
			Array a = v as Array;
			if (a != null) { Array r = (Array)a.Clone(); for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i); return r; }
			object n = Activator.CreateInstance(v.GetType());
			IList l = v as IList;
			if (l != null) foreach (object e in l) ((IList)n).Add(Copy(e, map));
			else CopyFields(n, v, map);
			return n;
		}
		#endregion
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool template, dontDestroy;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			template = Player.building == 2;
			if (!template) Player.live.Add(this);
			transform = (Transform)Attach(typeof(Transform));
		}

		internal Component Attach(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			// As Unity's serializer does, a script's serialized arrays, lists and GUIStyles are never null.
			for (Type b = t; b != typeof(MonoBehaviour) && typeof(MonoBehaviour).IsAssignableFrom(t); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string) && Serialized(f, b))
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			Component c = Attach(typeof(T));
			if (template) { }
			else if (Player.building == 1) Player.pendingAwake.Add(c);
			else Player.Awake(c);
			return (T)c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list) where T : Component
		{
			foreach (Component c in t.gameObject.components) if (c is T) list.Add((T)c);
			foreach (Transform child in t) Collect(child, list);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// A tag that no live object carries, whether defined or not, gives null here, and
		/// FindGameObjectsWithTag gives an empty array; Unity throws when the tag is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.live.FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		[NonSerialized] internal bool started;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// Local pose against the parent; the world pose is the chain of parents applied in turn.
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 _localPosition, _localScale = Vector3.one;
		Quaternion _localRotation = Quaternion.identity;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Quaternion.Normalize(value); } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * Quaternion.Normalize(value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world pose.
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		internal void SetParent(Transform p, bool keepWorld)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (!keepWorld) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			_localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
		}

		internal Transform Root() { return _parent == null ? this : _parent.Root(); }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? q : _parent.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(_localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _localPosition);
			return new Vector3(q.x / _localScale.x, q.y / _localScale.y, q.z / _localScale.z);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		// Enumerating a Transform gives its direct children.
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
