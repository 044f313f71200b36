using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Small helpers for the scene builders: objects with their components, parented, and sprite arrays.
/// </summary>
public static class Build {

	public static GameObject Obj(string name, Transform parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject Ui(string name, Transform parent = null, params Type[] components) {
		return Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
	}

	public static Sprite[] Sprites(string path, int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Resources.Load<Sprite>(path + i);
		return sprites;
	}
}
