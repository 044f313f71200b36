using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small helpers for the scene builders: objects with their components, parented, and fields set by name.
/// </summary>
public static class Build {

	public static GameObject Obj(string name, Transform parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Ui(string name, Transform parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	public static void Set(object target, string field, object value) {
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + field);
	}
}
