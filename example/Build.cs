using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the scene builders: objects with their components, parented and placed, labels, and sprite arrays.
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

	public static GameObject UiAt(string name, GameObject parent, float x, float y, bool active, params Type[] components) {
		GameObject go = Ui(name, parent == null ? null : parent.transform, components);
		((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
		go.SetActive(active);
		return go;
	}

	public static Text Label(string name, GameObject parent, string text, float x, float y, bool active) {
		Text label = UiAt(name, parent, x, y, active, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	// A label and its shadow as the label's child, for a script that shows or hides only the first of the pair.
	public static Text[] LabelAndShadow(string name, GameObject parent, string text, float x, float y) {
		Text label = Label(name + "0", parent, text, x, y, true);
		return new[] { label, Label(name + "1", label.gameObject, text, 2, -2, true) };
	}

	public static Sprite[] Sprites(string path, int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Resources.Load<Sprite>(path + i);
		return sprites;
	}
}
