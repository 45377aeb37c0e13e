// Stands in for the Unity engine: camera, physics, renderers, materials, meshes, text, lights, animation and audio (state only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera looking along its local +z, sized by the Screen.
	public sealed class Camera : Behaviour
	{
		public float fov = 60, near = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Player.live)
					if (g.tag == "MainCamera" && g.camera != null && g.camera.enabled) return g.camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float TanX { get { return TanY * Screen.width / Screen.height; } }
		float TanY { get { return (float)Math.Tan(fov * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * TanX, (2 * p.y / Screen.height - 1) * TanY, 1);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (d * near), r * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * TanX) + 1) / 2 * Screen.width, (l.y / (l.z * TanY) + 1) / 2 * Screen.height, l.z);
		}
	}

	// A ray meets first the object that takes the mouse (the one last pressed), where it passes through its position,
	// as Unity's ray meets its collider; else the board plane y = 0.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			if (Player.pressed != null)
			{
				Vector3 p = Player.pressed.transform.position;
				float d = Vector3.Dot(p - ray.origin, ray.direction);
				if (d >= 0 && d <= distance && (ray.GetPoint(d) - p).magnitude < 0.01f) { hit.point = p; return true; }
			}
			float t = -ray.origin.y / ray.direction.y;
			if (!(t >= 0 && t <= distance)) return false;
			hit.point = ray.GetPoint(t);
			return true;
		}
	}

	// Unit mass and inertia; gravity and the forces move the transform in fixed steps.
	public sealed class Rigidbody : Component
	{
		Vector3 velocity, angularVelocity;
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.fixedDeltaTime; }

		internal void Step()
		{
			float dt = Time.fixedDeltaTime, a = angularVelocity.magnitude;
			velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
			if (a > 0) transform.rotation = Quaternion.Axis(angularVelocity / a, a * dt * Mathf.Rad2Deg) * transform.rotation;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		[NonSerialized] bool own;
		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get { if (!own && _material != null) { _material = new Material(_material); own = true; } return _material; }
			set { _material = value; own = true; }
		}
	}

	public sealed class MeshRenderer : Renderer { }
	public sealed class ParticleRenderer : Renderer { }

	public sealed class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		internal Material(Material m) { name = m.name; colors = new Dictionary<string, Color>(m.colors); mainTexture = m.mainTexture; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0); }
	}

	public class Texture : Object { }
	public sealed class Texture2D : Texture { internal byte[] data; }
	public sealed class Mesh : Object { }
	public sealed class MeshFilter : Component { public Mesh mesh; }
	public sealed class TextMesh : Component { public string text = ""; }

	public enum LightType { Point }
	public sealed class Light : Behaviour
	{
		public LightType type;
		public Color color = new Color(1, 1, 1);
		public float range = 10;
	}

	// A played clip is playing for one second of game time, then stops; each clip played has its state.
	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		string clip = "";
		float end = -1;
		public void Play() { Play(""); }
		public void Play(string animation)
		{
			clip = animation;
			end = Time.time + 1;
			if (!states.Exists(s => s.name == animation)) states.Add(new AnimationState { name = animation });
		}
		public bool isPlaying { get { return Time.time < end; } }
		public bool IsPlaying(string name) { return isPlaying && clip == name; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public sealed class AnimationState
	{
		internal string name;
		public float speed = 1;
	}

	public sealed class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	// Keeps what it plays: the clip, its volume and time, and every one-shot.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public List<AudioClip> oneShots = new List<AudioClip>();
		float from, since;
		public bool isPlaying { get; private set; }
		public float time
		{
			get { return from + (isPlaying ? Time.realtimeSinceStartup - since : 0); }
			set { from = value; since = Time.realtimeSinceStartup; }
		}
		public void Play() { isPlaying = true; time = 0; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}
}
