// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a real hierarchy with Unity's SendMessage, life cycle and
// destroyed-equals-null rules, driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get => objName; set => objName = value; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0)
		{
			if (!Dead(obj)) Host.destroys.Add((obj, t));
		}

		public static Object Instantiate(Object original) => Host.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Host.Clone(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		internal int order;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			order = Host.nextOrder++;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		internal bool InScene => !destroyed && !transform.root.gameObject.asset;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating wakes only behaviours not yet awoken and sends no OnEnable, and deactivating
		/// sends no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (value && !Host.building && InScene && activeInHierarchy) Host.Wake(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) return ((RectTransform)transform.Replace(new RectTransform()));
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Host.building && InScene && activeInHierarchy) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			if (destroyed || !activeInHierarchy) return;
			if (!Host.SendAll(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		[Obsolete] public bool active => gameObject.activeInHierarchy;
		[Obsolete] public Rigidbody rigidbody => GetComponent<Rigidbody>();
		[Obsolete] public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal object Copy() => MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (Host.Step(routine)) coroutines.Add(routine);
			return new Coroutine();
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float left;
		public WaitForSeconds(float seconds) { left = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform Replace(Transform t)
		{
			t.gameObject = gameObject;
			t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
			t.parentT = parentT; t.children = children;
			foreach (Transform c in children) c.parentT = t;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = t;
			gameObject.components[gameObject.components.IndexOf(this)] = t;
			gameObject.transform = t;
			return t;
		}

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value is null || value.destroyed ? null : value;
				parentT?.children.Add(this);
				// World position and rotation are kept but local scale is left as it was, unlike
				// Unity, which also adjusts it to keep the world scale.
				position = p; rotation = r;
			}
		}

		public Transform root => parentT is null ? this : parentT.root;

		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentT is null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT is null ? local : parentT.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = (parentT is null ? p : parentT.InverseTransformPoint(p)) - localPosition;
			local = Quaternion.Inverse(localRotation) * local;
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Translate(Vector3 t) => position = position + TransformDirection(t);

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
				if (t is null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
