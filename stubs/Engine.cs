// Stand-in for the Unity engine's services and built-in components (UnityEngine: Input, Touch, Time, Screen,
// Application, PlayerPrefs, Resources, Debug, Physics, Collider, SphereCollider, Rigidbody, Camera, Animator,
// AudioSource, Light, GUI, GUIStyle, Sprite, Material, AddComponentMenu): plain state that the Host sets and reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Backspace = 8, Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches => Host.touches.ToArray();
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static bool GetKey(string name) => Host.held.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());
		public static bool GetKeyDown(string name) => Host.held.Contains(name) && !Host.wasHeld.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		public static bool GetKeyUp(string name) => !Host.held.Contains(name) && Host.wasHeld.Contains(name);
		public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString().ToLowerInvariant());
		public static Vector3 mousePosition => Host.MousePosition;
		public static Vector2 mouseScrollDelta => Host.ScrollDelta;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame counts as exactly a sixtieth of a second in this stub, unlike Unity, which
		/// reports the measured time of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static float timeSinceLevelLoad => Host.levelTime;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 here, unlike Unity, which reports the real
		/// window or display size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void LoadLevel(int index) => Host.pendingLevel = index;
		public static void Quit() { Host.Quit = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static string file;

		internal static void Load(string path)
		{
			file = path;
			ints.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					ints[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
		}

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			if (file != null) File.WriteAllLines(file, ints.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
		/// <summary>
		/// A Sprite path with nothing registered yields a new empty Sprite named by the path,
		/// unlike Unity, which returns null.
		/// </summary>
		public static T Load<T>(string path) where T : Object =>
			Load(path) as T ?? (typeof(T) == typeof(Sprite) ? new Sprite { name = path } as T : null);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message + "");
		public static void LogError(object message) { Host.Errors++; Host.Print("Error: " + message); }
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class GUIStyle { public int fontSize; }

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) => Host.Label = text;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float WorldRadius
		{
			get
			{
				float s = radius;
				for (Transform t = transform; t != null; t = t.parent) s *= Math.Abs(t.localScale.x);
				return s;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default;
			float best = maxDistance;
			foreach (SphereCollider c in Host.Live<SphereCollider>().Where(c => c.enabled))
			{
				Vector3 to = c.transform.position - ray.origin;
				float r = c.WorldRadius, along = to.x * ray.direction.x + to.y * ray.direction.y + to.z * ray.direction.z;
				float off2 = to.magnitude * to.magnitude - along * along;
				if (to.magnitude <= r || along < 0 || off2 > r * r) continue;
				float d = along - (float)Math.Sqrt(r * r - off2);
				if (d <= best) { best = d; hit = new RaycastHit { collider = c }; }
			}
			return hit.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) =>
			Raycast(new Ray(origin, direction), out hit, maxDistance);
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 pos)
		{
			// The vertical field of view is fixed at 60 degrees here, unlike Unity, which uses the
			// camera's fieldOfView.
			float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
			Vector3 dir = new Vector3((pos.x - Screen.width / 2f) * k, (pos.y - Screen.height / 2f) * k, 1);
			return new Ray(transform.position, transform.TransformDirection(dir));
		}
	}

	public class Animator : Behaviour
	{
		public string state;
		/// <summary>
		/// Play only records the state name and nothing animates, unlike Unity.
		/// </summary>
		public void Play(string stateName) => state = stateName;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Light : Behaviour { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
