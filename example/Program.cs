/*
 * Runs the game from the console. The first argument picks the level (default 0), and GAME_PREFS,
 * or "game.prefs" if unset, names the prefs file. Main installs the level builder and loads the
 * level, then executes one space-separated command per input line, skipping blank lines and lines
 * starting with "#". Objects are addressed as a root name followed by an optional "/child/path".
 * "show" prints the active tree with positions and component state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the menu (level 0) or a world (1 to 4), then reads commands from standard input
/// (frames, send, touch, key, show, prefs) until the input ends or the game quits.
/// </summary>
public static class Program {

	public static void Register() {
		// Level 0 builds the menu; any other number goes to WorldScene.
		Host.LevelBuilder = level => { if (level == 0) MenuScene.Build(); else WorldScene.Build(level); };
	}

	public static void Main(string[] args) {
		int level = args.Length > 0 ? int.Parse(args[0]) : 0;
		Host.PrefsFile = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs";
		Register();
		Host.LoadLevel(level);
		string line;
		// Stops at end of input or as soon as Host.Quit is set.
		while (!Host.Quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Command(w);
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same whatever the system locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Command(string[] w) {
		switch (w[0]) {
		case "frames": Host.Frames(int.Parse(w[1])); break;
		case "send":
			GameObject target = Find(w[1]);
			if (target == null) { Console.WriteLine("no object " + w[1]); break; }
			// The optional fourth word becomes the message argument, typed by Arg.
			target.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
			break;
		case "touch":
			TouchPhase phase = Enum.Parse<TouchPhase>(w[1], true);
			// Deltas are read only when both are given (six words); with just one extra word, both
			// deltas stay 0.
			Host.Touch(phase, F(w[2]), F(w[3]), w.Length > 5 ? F(w[4]) : 0, w.Length > 5 ? F(w[5]) : 0);
			break;
		case "key": Host.HoldKey(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
		case "show":
			if (w.Length > 1) { GameObject go = Find(w[1]); if (go != null) Show(go.transform, 0); }
			else {
				foreach (GameObject root in Host.Roots) Show(root.transform, 0);
				if (Host.Label != null) Console.WriteLine("GUI label \"" + Host.Label + "\"");
			}
			break;
		case "prefs": foreach (var kv in Host.Prefs.OrderBy(k => k.Key)) Console.WriteLine(kv.Key + " = " + kv.Value); break;
		default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	static object Arg(string s) {
		// The int is tried first: "3" gives int 3, "3.5" gives float 3.5, and "Click" stays a
		// string.
		if (int.TryParse(s, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	public static GameObject Find(string path) {
		// Splits only at the first slash. For "HangarCanvas/power/left", the first root named
		// "HangarCanvas" is taken and "power/left" goes to Transform.Find.
		string[] parts = path.Split('/', 2);
		GameObject root = Host.Roots.FirstOrDefault(r => r.name == parts[0]);
		if (root == null || parts.Length == 1) return root;
		Transform t = root.transform.Find(parts[1]);
		return t == null ? null : t.gameObject;
	}

	public static string Shows(GameObject go) {
		string s = go.name;
		// For UI objects, a nonzero anchored position is printed. Other objects print their world
		// position and local angles when the local values exceed 0.01.
		if (go.transform is RectTransform rt) { if (rt.anchoredPosition.x != 0 || rt.anchoredPosition.y != 0) s += " at " + rt.anchoredPosition; }
		else {
			if (go.transform.localPosition.magnitude > 0.01f) s += " at " + go.transform.position;
			if (go.transform.localEulerAngles.magnitude > 0.01f) s += " turned " + go.transform.localEulerAngles;
		}
		// Each component adds at most one field. Disabled Images are left out, and fill is printed
		// only below 1.
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Text text) s += " text=\"" + text.text + "\"";
			else if (c is Image img && img.enabled) s += " sprite=" + (img.sprite == null ? "none" : img.sprite.name) + (img.fillAmount < 1 ? " fill=" + img.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
			else if (c is Button b) s += b.enabled ? " button=on" : " button=off";
			else if (c is Animator a && a.state != null) s += " anim=" + a.state;
			else if (c is AudioSource au && au.isPlaying) s += " sound=playing volume=" + au.volume.ToString("0.00", CultureInfo.InvariantCulture);
		}
		return s;
	}

	static void Show(Transform t, int depth) {
		// An inactive object hides its whole subtree; each depth level indents by two spaces.
		if (!t.gameObject.activeSelf) return;
		Console.WriteLine(new string(' ', depth * 2) + Shows(t.gameObject));
		foreach (Transform child in t) Show(child, depth + 1);
	}
}
