using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

// Levels 1 to 4, the flying worlds: one course and one UI for all; the level names the scenery and tints the sun.
public static class WorldScene
{
	// A Unity button's onClick: calls each listed public method on its target directly, as serialized listeners do
	// (inactive targets too); does nothing while its Button is disabled. Pressed with "send PATH Click".
	public class Press : MonoBehaviour
	{
		public List<Component> targets = new List<Component>();
		public List<string> calls = new List<string>();

		public void Click()
		{
			Button b = GetComponent<Button>();
			if (b != null && !b.enabled) return;
			for (int i = 0; i < calls.Count; i++)
			{
				try { targets[i].GetType().GetMethod(calls[i]).Invoke(targets[i], null); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}
	}

	static readonly string[] Worlds = { "DeadWalley", "WinterisComing", "OceanWalley", "StormWalley" };
	static readonly string[] Boxes = { "bullbox", "nitrobox", "shibox", "dx2box", "gx2box", "plusbox" };
	const float Step = 400f, Lane = 56f;   // waypoint spacing; side lanes (the craft reaches x = +-64)
	const int Sides = 8, PerSide = 9;      // an octagon of 8 x 9 waypoints, way0..way71

	static Sprite S(string n) => Resources.Load<Sprite>("world/" + n);
	static Sprite[] Sprites(string n, int count) => global::Build.Sprites("world/" + n, count);
	static RectTransform R(GameObject go) => (RectTransform)go.transform;

	static GameObject Obj(string name, GameObject parent, Vector3 pos, string tag = null, float radius = 0, params Type[] c)
	{
		var go = global::Build.Obj(name, parent?.transform, c);
		go.transform.localPosition = pos;
		if (tag != null) go.tag = tag;
		if (radius > 0)
		{
			var sc = go.AddComponent<SphereCollider>();
			sc.radius = radius;
			sc.isTrigger = true;
		}
		return go;
	}
	static GameObject Ui(string name, GameObject parent, float x, float y, bool active = true, params Type[] c) =>
		global::Build.UiAt(name, parent, x, y, active, c);
	static Text Txt(string name, GameObject p, string text, float x = 0, float y = 0, bool active = true) =>
		global::Build.Label(name, p, text, x, y, active);
	// A label and its shadow: the scripts write both.
	static Text[] Pair(string name, GameObject p, string text, float x, float y) =>
		new[] { Txt(name + "0", p, text, x, y), Txt(name + "1", p, text, x + 2, y - 2) };
	static Image Img(string name, GameObject p, float x = 0, float y = 0, bool active = true, params Type[] more)
	{
		var go = Ui(name, p, x, y, active, typeof(Image));
		foreach (var t in more) go.AddComponent(t);
		var img = go.GetComponent<Image>();
		img.sprite = S(name);
		return img;
	}
	static GameObject Panel(string name, GameObject p, float x, float y, bool active, params Type[] c)
	{
		var go = Ui(name, p, x, y, active, typeof(Image));
		go.GetComponent<Image>().sprite = S(name);
		foreach (var t in c) go.AddComponent(t);
		return go;
	}
	static readonly Type[] Anim = { typeof(Animator), typeof(AnimPlayer) };
	// calls: target, method, target, method, ...
	static GameObject Btn(string name, GameObject p, float x, float y, bool active, params object[] calls)
	{
		var go = Img(name, p, x, y, active, typeof(Animator), typeof(Button), typeof(Press)).gameObject;
		var pr = go.GetComponent<Press>();
		for (int i = 0; i < calls.Length; i += 2)
		{
			pr.targets.Add((Component)calls[i]);
			pr.calls.Add((string)calls[i + 1]);
		}
		return go;
	}
	static AudioSource Snd(string name, GameObject p) =>
		global::Build.Obj(name, p.transform, typeof(AudioSource)).GetComponent<AudioSource>();

	public static void Build(int level)
	{
		string world = Worlds[((level - 1) % 4 + 4) % 4];
		GameObject expoo = Prefabs(level);

		var sun = Obj("Sun", null, new Vector3(0, 2000, 0), null, 0, typeof(Light));
		sun.transform.eulerAngles = new Vector3(50, level * 30, 0);
		Obj(world, Obj("Scenery", null, new Vector3(0, -400, 0)), Vector3.zero);

		// the rig: flies the course; the craft prefab is put under it as "plane" by AllController
		var all = Obj("AllController", null, Vector3.zero, null, 0, typeof(AllController));
		var ac = all.GetComponent<AllController>();
		ac.expoo = expoo;
		var cam = Obj("Main Camera", all, new Vector3(0, 0, -80), "MainCamera", 0, typeof(Camera), typeof(PacksConversations),
			typeof(Animator), typeof(Vibration), typeof(TargetCamera), typeof(FPS));
		cam.GetComponent<FPS>().textStyle = new GUIStyle();
		var pc = cam.GetComponent<PacksConversations>();
		var colo = Obj("collector", all, Vector3.zero, null, 32, typeof(Collector));
		var col = colo.GetComponent<Collector>();
		col.images = Sprites("power", 3);
		col.coinse = Snd("coinse", colo);
		col.bonusse = Snd("bonusse", colo);
		var sfx = Obj("sounds", all, Vector3.zero);
		ac.craftsound = Snd("craftsound", sfx);
		ac.shotgun = Snd("shotgun", sfx);
		ac.shotfin = Snd("shotfin", sfx);
		ac.biplane = Snd("biplane", sfx);
		// the tutorial's target for the fire step, ahead of the craft
		var mine = Obj("mine", all, new Vector3(0, 0, 160), "trap", 8);
		mine.SetActive(false);
		pc.collector = colo.transform;

		ac.walley = Course(level);

		// the UI: GameCvsManager's object holds every pack
		var cvs = Ui("GameCanvas", null, 0, 0, true, typeof(GameCvsManager), typeof(AddColony));
		var gm = cvs.GetComponent<GameCvsManager>();
		var snd = global::Build.Obj("sounds", cvs.transform);
		gm.packcome = Snd("packcome", snd);
		gm.packgo = Snd("packgo", snd);
		gm.swipcome = Snd("swipcome", snd);
		gm.swipgo = Snd("swipgo", snd);
		pc.manager = cvs.transform;

		// game pack: stick, countdown, tutorial, HUD panels, power bars
		var game = Ui("gamepack", cvs, 0, 0, true, typeof(JoyMover));
		var jm = game.GetComponent<JoyMover>();
		gm.gamepack = R(game);
		pc.gamepack = game.transform;
		jm.joy = R(Img("joystick", game, -440, -180).gameObject);
		jm.countdown = Txt("countdown", game, "3", 0, 0, false);
		var tuto = Ui("tutorial", game, 0, 0, false, typeof(TutoManager));
		var tm = tuto.GetComponent<TutoManager>();
		tm.txt = Pair("text", tuto, "", 0, 120);
		tm.scroll = Img("scroll", tuto, -440, -180, true, Anim);
		tm.touch = Img("touch", tuto, 560, -90, true, Anim);
		tm.joy = R(game);
		tm.mine = mine.transform;
		jm.tutoman = R(tuto);
		jm.tutook = R(Img("tutook", game, 0, 200, false).gameObject);

		var up = Panel("gameup", game, 0, 320, false, Anim);
		Btn("pause", up, 580, 0, true, ac, "PauseWorked", jm, "SetPaused", gm, "GetPausePack");
		ac.roads = Pair("road", up, "0", -300, 0);
		col.coins = Pair("coin", up, "0", 0, 0);
		var timeack = Panel("timeack", up, 300, 0, false);
		ac.timeack = R(timeack);
		ac.timatack = Pair("time", timeack, "0", 0, 0);
		var down = Panel("gamedown", game, 0, -320, false, Anim);
		pc.bullet = Txt("bullets", down, "200", -300, 0);
		col.power = Img("power", down, 0, 0);
		ac.shield = R(Img("shield", down, 300, 0).gameObject);
		var left = Panel("gameleft", game, -560, 0, false, Anim);
		var mis = Panel("mission", left, 0, 0, true);
		col.mimage = Img("mimage", mis, 0, 30);
		col.mistexts = Pair("mistext", mis, "0 / 0", 0, -30);
		var right = Panel("gameright", game, 560, 0, false, Anim);
		Btn("fire", right, 0, -270, true, jm, "SendFused");   // JoyMover's fire zone: x 1120..1280, y 0..180
		Img("half", right, 0, -90);                             // half-roll zone: x 1120..1280, y 180..360

		var bars = Ui("powerbars", game, -320, 200, true, typeof(SetGiftBars));
		var gb = bars.GetComponent<SetGiftBars>();
		gb.bars = new RectTransform[5];
		string[] kinds = { "shield", "nitro", "gx2", "dx2" };
		for (int i = 0; i < 4; i++)
		{
			var b = Panel(kinds[i] + "bar", bars, 242, -152, false);
			var e = Img("energy", b, 0, 0, true, typeof(FillEnergy));
			e.gameObject.tag = kinds[i];
			var fe = e.GetComponent<FillEnergy>();
			fe.parent = R(bars);
			fe.imge = e;
			gb.bars[i] = R(b);
		}
		var plus = Panel("plusbar", bars, 160, -64, true, typeof(SetPlusBar));
		Img("energy", plus);
		gb.bars[4] = R(plus);
		col.uppbar = R(bars);

		// pause pack
		var pause = Panel("pausepack", cvs, 0, 0, false, typeof(PauseManager));
		var pm = pause.GetComponent<PauseManager>();
		pm.levelid = Txt("level", pause, "Level 1", 0, 200);
		pm.counts = Txt("counts", pause, "0 / 0", 80, 40);
		pm.tabela = R(Img("tabela", pause, -80, 40).gameObject);
		Btn("resume", pause, 0, -200, true, gm, "GetGameOfPause", jm, "SetGoon");
		Btn("home", pause, -240, -200, true, gm, "GetHome");
		Btn("restart", pause, 240, -200, true, gm, "GetReplay");
		gm.pausepack = R(pause);

		// continue pack: the countdown ring and the offer of a video
		var coni = Panel("continuepack", cvs, 0, 0, false, Anim);
		var cont = Ui("Continue", coni, 0, 40, true, typeof(ContinueManager), typeof(FillCircle));
		var fc = cont.GetComponent<FillCircle>();
		cont.GetComponent<ContinueManager>().circle = R(cont);
		fc.manager = cvs.transform;
		fc.pack = R(coni);
		fc.imge = Img("circle", cont);
		fc.nums = global::Build.LabelAndShadow("num", cont, "5", 0, 0);
		Btn("video", cont, 0, -180, true, fc, "FullInStop");
		Btn("skip", coni, 0, -300, true, gm, "GetSkip");
		gm.conipack = R(coni);

		// failed pack
		var fail = Panel("failpack", cvs, 0, 0, false, typeof(FailedPackManager), typeof(AdmobWait));
		var fp = fail.GetComponent<FailedPackManager>();
		var fparts = Results(fail, out fp.score, out fp.coins, out fp.piehit, out fp.counter);
		fp.cap = fparts[0]; fp.scored = fparts[1]; fp.wincoin = fparts[2];
		fp.prepack = fp.prestige = R(Panel("prepack", fail, 0, -100, false, typeof(Animator)));
		fp.home = R(Btn("home", fail, -200, -260, false, gm, "GetHome"));
		fp.next = R(Btn("next", fail, 200, -260, false, gm, "GetReplay"));
		gm.failpack = R(fail);

		// complete pack, its prestige bar "CompleteCvs" and the prestige pack
		var comp = Panel("comppack", cvs, 0, 0, false, typeof(CompletePackManager), typeof(AdmobWait));
		var cp = comp.GetComponent<CompletePackManager>();
		var cparts = Results(comp, out cp.score, out cp.coins, out cp.piehit, out cp.counter);
		cp.cap = cparts[0]; cp.scored = cparts[1]; cp.wincoin = cparts[2];
		var cc = Panel("CompleteCvs", comp, 0, -100, false, typeof(Animator), typeof(SetPrestigeType), typeof(FillPrestige));
		var spt = cc.GetComponent<SetPrestigeType>();
		spt.manager = cvs.transform;
		spt.piehit = Snd("piehit", cc);
		spt.picon = Img("picon", cc, -240, 0, true, Anim);
		spt.prestige = Pair("prestige", cc, "Prestige 1", 0, 30);
		spt.level = Pair("level", cc, "Lvl 1", 240, 30);
		var fpr = cc.GetComponent<FillPrestige>();
		fpr.comppack = R(comp);
		fpr.imge = Img("bar", cc, 0, -30);
		cp.prepack = cp.prestige = R(cc);
		cp.home = R(Btn("home", comp, -200, -260, false, gm, "GetHome"));
		cp.next = R(Btn("next", comp, 200, -260, false, gm, "GetNext"));
		gm.comppack = R(comp);

		var pres = Panel("prespack", cvs, 0, 0, false, typeof(SetNewAge));
		var na = pres.GetComponent<SetNewAge>();
		na.manager = cvs.transform;
		na.liness = Img("liness", pres, 0, 0, false).transform;
		na.text = R(Txt("text", pres, "New Prestige", 0, -200, false).gameObject);
		na.pimge = Img("picture", pres);
		na.hit = Snd("hit", pres);
		gm.prespack = R(pres);

		gm.gameup = R(up); gm.gamedown = R(down); gm.gameleft = R(left); gm.gameright = R(right);

		// loading bar, over everything until it fills
		var load = Panel("loading", cvs, 0, 0, true, typeof(LoadingBar));
		var lb = load.GetComponent<LoadingBar>();
		lb.parent = load;
		lb.mover = game;
		lb.manager = cvs;
		lb.imge = Img("bar", load, 0, -300);
	}

	// cap, scored (text "score"), wincoin (text "coins"), with the two sounds; Animators for SetAllAnims.
	static RectTransform[] Results(GameObject pack, out Text score, out Text coins, out AudioSource piehit, out AudioSource counter)
	{
		var cap = Panel("cap", pack, 0, 260, false, typeof(Animator));
		var scored = Panel("scored", pack, 0, 140, false, typeof(Animator));
		score = Txt("score", scored, "0", 0, 0);
		var wincoin = Panel("wincoin", pack, 0, 40, false, typeof(Animator));
		coins = Txt("coins", wincoin, "0", 0, 0);
		piehit = Snd("piehit", pack);
		counter = Snd("counter", pack);
		return new[] { R(cap), R(scored), R(wincoin) };
	}

	// "Walley": an octagon course of waypoints (the first of each side tagged rotateN, N x 45 the heading to it;
	// the last "lastway", back at the start), one sector per side, and the four stones of waypoints 14, 15, 57, 58, each
	// hanging just above a side lane, where it falls on a craft on that lane.
	static Transform Course(int level)
	{
		var walley = Obj("Walley", null, Vector3.zero, null, 0, typeof(SetSectors));
		var stones = new Transform[4];
		int[] stoneAt = { 14, 15, 57, 58 };
		Vector3 p = Vector3.zero;
		for (int k = 0, n = 0; k < Sides; k++)
		{
			Quaternion q = Quaternion.Euler(new Vector3(0, k * 45, 0));
			Sector(walley, k, p);
			for (int j = 0; j < PerSide; j++, n++)
			{
				p += q * Vector3.forward * Step;
				Obj("way" + n, walley, p, j == 0 ? "rotate" + k : n == Sides * PerSide - 1 ? "lastway" : null);
				int s = Array.IndexOf(stoneAt, n);
				if (s < 0) continue;
				var st = Obj("stone" + s, walley, p + q * Vector3.right * (s % 2 == 0 ? -Lane : Lane) + Vector3.up * 24, null, 20,
					typeof(Rigidbody), typeof(FallingStone));
				st.GetComponent<SphereCollider>().isTrigger = false;
				st.GetComponent<Rigidbody>().useGravity = false;
				stones[s] = st.transform;
			}
		}
		walley.GetComponent<SetSectors>().rastones = stones;
		return walley.transform;
	}

	// A side's sector, inactive until SetSectors wakes it: ten rows every 300 units along the side, lanes at x -56, 0, 56.
	// Even rows: three coins on the centre line (rows 2 and 6 then a ring; row 8: the SetBonus cell); odd rows: boxes on
	// the side lanes (1, 7), traps on the centre line (3, 5: a craft that does not steer hits both), a side trap (9).
	static void Sector(GameObject walley, int k, Vector3 start)
	{
		var sec = Obj("sector" + k, walley, start, "sector", 0, typeof(SetNewActive));
		sec.transform.eulerAngles = new Vector3(0, k * 45, 0);
		int coin = 0;
		for (int r = 0; r < 10; r++)
		{
			float z = 300 + 300 * r;
			if (r == 8)
			{
				var cell = Obj("bonuscell", sec, new Vector3(0, 0, z), null, 0, typeof(SetBonus));
				for (int i = 0; i < 9; i++) Obj("coin" + i, cell, new Vector3((i % 3 - 1) * Lane, 0, i / 3 * 30), "coin", 4, typeof(CoinTurning));
			}
			else if (r % 2 == 0)
				for (int i = 0; i < 3; i++) Obj("coin" + coin++, sec, new Vector3(0, 0, z + 30 * i), "coin", 4, typeof(CoinTurning));
			else if (r == 1 || r == 7)
			{
				string b = Boxes[(2 * k + r / 7) % 6];
				Obj(b, sec, new Vector3(r == 1 ? Lane : -Lane, 0, z), b, 6);
			}
			else Obj("trap", sec, new Vector3(r == 9 ? -Lane : 0, 0, z), "trap", 8);
			if (r == 2 || r == 6 || r == 9)
				Obj("effect", Obj("ring", sec, new Vector3(0, 0, z + 90), "oval", 10), Vector3.zero).SetActive(false);
		}
		sec.SetActive(false);
	}

	// Prefabs: crafts/plane0..7, gifts/fuse, fireng, liness, bonus1; returns the explosion (AllController.expoo).
	static GameObject Prefabs(int level)
	{
		for (int i = 0; i < 8; i++)
		{
			var plane = new GameObject("plane");
			var craft = Obj("craft", plane, Vector3.zero, null, 6, typeof(CraftController), typeof(CraftMoves), typeof(CraftRoll));
			Obj("model" + i, Obj("craft", craft, Vector3.zero), Vector3.zero);
			Host.RegisterPrefab("crafts/plane" + i, plane);
		}
		Host.RegisterPrefab("gifts/fuse", Obj("fuse", null, Vector3.zero, "fusion", 20, typeof(FusionGo)));
		Host.RegisterPrefab("gifts/fireng", Obj("fireng", null, Vector3.zero, null, 0, typeof(FirengDown)));
		Host.RegisterPrefab("gifts/liness", new GameObject("liness"));
		Host.RegisterPrefab("gifts/bonus1", Obj("bonus1", null, Vector3.zero, "plusbox", 6));
		var det = Obj("Detonator", null, Vector3.zero, null, 0, typeof(Detonator));
		det.GetComponent<Detonator>().size = 10 + level;
		Host.RegisterPrefab("effects/Detonator", det);
		return det;
	}
}
