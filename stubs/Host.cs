// Stand-in for the Unity engine's player loop: what only the host program uses (load a level through its
// builder, register prefabs, run frames, set the input, name the prefs file, count logged errors).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<int> LevelBuilder;
		public static Action<string> Output = Console.WriteLine;
		public static List<string> Lines = new List<string>();
		public static int Errors;
		public static bool Quit;
		public static string Label;
		public static Vector3 MousePosition;
		public static Vector2 ScrollDelta;
		public static string PrefsFile { get => PlayerPrefs.file; set => PlayerPrefs.Load(value); }
		public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.ints;
		public static List<GameObject> Roots => objects.Where(go => go.InScene && go.transform.parent is null).ToList();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float t)> destroys = new List<(Object, float)>();
		internal static int nextOrder;
		internal static bool building;
		internal static int? pendingLevel;
		internal static float levelTime;
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		static List<Touch> nextTouches = new List<Touch>();
		static Dictionary<string, int> keys = new Dictionary<string, int>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Print(string line)
		{
			Lines.Add(line);
			Output?.Invoke(line);
		}

		public static void Reset()
		{
			Clear();
			Resources.assets.Clear();
			PlayerPrefs.Load(null);
			AdMob.ready = false;
			Random.rng = new System.Random(1);
			touches.Clear(); nextTouches.Clear(); keys.Clear(); held.Clear(); wasHeld.Clear();
			Lines.Clear();
			Errors = 0; Quit = false; Label = null;
		}

		static void Clear()
		{
			foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); destroys.Clear(); contacts.Clear();
			pendingLevel = null; levelTime = 0;
		}

		public static void RegisterPrefab(string path, Object asset)
		{
			if (asset is GameObject go) go.asset = true;
			Resources.assets[path] = asset;
		}

		public static void LoadLevel(int level)
		{
			Clear();
			building = true;
			try { LevelBuilder(level); }
			finally { building = false; }
			foreach (GameObject go in objects.ToList())
				if (go.InScene && go.activeInHierarchy) WakeOwn(go);
		}

		public static void Touch(TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
			nextTouches.Add(new Touch { fingerId = nextTouches.Count, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) });

		public static void HoldKey(string name, int frames = 1) => keys[name] = frames;

		internal static IEnumerable<T> Live<T>() where T : Component =>
			objects.Where(go => go.InScene && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>().Where(c => !c.destroyed)).ToList();

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Quit; i++) Frame();
		}

		/// <summary>
		/// One frame runs Start, then a single FixedUpdate, physics, Update, coroutines and a
		/// single OnGUI, unlike Unity, where FixedUpdate runs zero or more times per frame on its
		/// own timestep and OnGUI may run several times.
		/// </summary>
		public static void Frame()
		{
			touches = nextTouches;
			nextTouches = new List<Touch>();
			wasHeld = held;
			held = new HashSet<string>(keys.Where(k => k.Value > 0).Select(k => k.Key));
			foreach (string k in held) keys[k]--;

			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { WakeOwn(mb.gameObject); mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate");
			StepPhysics();
			foreach (MonoBehaviour mb in Running()) Call(mb, "Update");
			// Coroutines of a disabled behaviour are not stepped here, unlike Unity, where only
			// deactivating or destroying the object stops them.
			foreach (MonoBehaviour mb in Running())
				foreach (IEnumerator routine in mb.coroutines.ToList())
					if (!mb.destroyed && !Step(routine)) mb.coroutines.Remove(routine);
			foreach (MonoBehaviour mb in Running()) Call(mb, "OnGUI");

			var due = destroys.Where(d => d.t <= 0).Select(d => d.obj).ToList();
			destroys = destroys.Where(d => d.t > 0).Select(d => (d.obj, d.t - Time.deltaTime)).ToList();
			foreach (Object o in due) Kill(o);
			levelTime += Time.deltaTime;
			if (pendingLevel is int level) LoadLevel(level);
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the removed behaviours, unlike Unity.
		/// </summary>
		static void Kill(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) Kill(child.gameObject);
				go.transform.parentT?.children.Remove(go.transform);
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		static List<MonoBehaviour> Running() => Live<MonoBehaviour>().Where(mb => mb.enabled).ToList();

		static void Call(MonoBehaviour mb, string name)
		{
			if (!mb.destroyed && !mb.gameObject.destroyed && (mb.started || name == "Start" || name == "Awake")) Send(mb, name, null);
		}

		static void StepPhysics()
		{
			// Bodies only fall and drift and nothing collides or bounces, unlike Unity's physics.
			foreach (Rigidbody rb in Live<Rigidbody>().Where(r => !r.isKinematic))
			{
				if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				rb.transform.position += rb.velocity * Time.deltaTime;
			}
			var live = Live<SphereCollider>().Where(c => c.enabled)
				.Select(c => (c, root: c.transform.root, at: c.transform.position, r: c.WorldRadius)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					SphereCollider a = live[i].c, b = live[j].c;
					// Any overlap of two enabled spheres on different roots sends OnTriggerEnter
					// both ways, with no need for isTrigger or a Rigidbody as Unity requires, and
					// OnTriggerStay or OnTriggerExit is never sent.
					if (ReferenceEquals(live[i].root, live[j].root) || Vector3.Distance(live[i].at, live[j].at) > live[i].r + live[j].r) continue;
					// an earlier callback of this step may have switched one of the pair off
					if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					SendAll(a.gameObject, "OnTriggerEnter", b);
					SendAll(b.gameObject, "OnTriggerEnter", a);
				}
			contacts = now;
		}

		internal static bool Step(IEnumerator routine)
		{
			if (routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 1e-4f) return true;
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return false; }
		}

		// reenabled: the object was inactive; its Animators start again from their default state
		internal static void Wake(GameObject go, bool reenabled = false)
		{
			if (!go.activeInHierarchy) return;
			if (reenabled) foreach (Animator a in go.components.OfType<Animator>()) a.state = null;
			WakeOwn(go);
			foreach (Transform child in go.transform) Wake(child.gameObject, reenabled);
		}

		static void WakeOwn(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
		}

		static IEnumerable<MethodInfo> Methods(Type type, string name)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) yield return m;
		}

		static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Methods(mb.GetType(), name).OrderByDescending(x => x.GetParameters().Length == (value == null ? 0 : 1)).FirstOrDefault();
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length == 1 && !(value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
			{
				Debug.LogError("Failed to call " + mb.GetType().Name + "." + name + ": parameter mismatch");
				return true;
			}
			try
			{
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + name + ": " +
					e.InnerException.Message + " " + e.InnerException.StackTrace?.Split('\n')[0].Trim());
			}
			return true;
		}

		internal static bool SendAll(GameObject go, string name, object value)
		{
			bool found = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) found |= Send(mb, name, value);
			return found;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (Component c in map.Values.OfType<MonoBehaviour>()) Remap(c, map);
			copy.name = source.name + "(Clone)";
			if (position is Vector3 p) { copy.transform.localPosition = p; copy.transform.localRotation = rotation.Value; }
			if (!building) Wake(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			if (!source.activeSelf) go.SetActive(false);
			Transform t = go.transform, s = source.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			map[source] = go; map[s] = t;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				// Every field of the original, private ones included, is copied, unlike Unity,
				// which gives non-serialized fields their default values in the clone.
				var clone = (Component)c.Copy();
				clone.gameObject = go;
				if (clone is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.coroutines = new List<IEnumerator>(); }
				go.components.Add(clone);
				map[c] = clone;
			}
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Transform child in s) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>
		/// References held in lists keep pointing into the original, unlike Unity, which also
		/// remaps serialized lists.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
					{
						var copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] is not null && map.TryGetValue(copy[i], out Object e)) copy[i] = e;
						f.SetValue(c, copy);
					}
				}
		}
	}
}
