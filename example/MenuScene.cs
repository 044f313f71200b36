/*
 * Builds the menu level in one pass. A HeadManager root holds the sounds, both cameras and the
 * canvases, and the turntable holds eight hidden crafts. The main menu, hangar, shop, options and
 * mission scene each get their own root, and every script component has its fields set directly to
 * objects created beside it. Sprites come from the "menu/" resources, mostly named after their
 * object. After wiring, the hangar, shop, options and mission roots are switched off, so the main
 * canvas and menu camera are what start visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Level 0, the menu: every object the menu scripts reach, where their references say it is.
public static class MenuScene
{
	/// <summary>
	/// Loads "menu/" plus the name as given; a missing resource leaves whatever Resources.Load
	/// returns for that path.
	/// </summary>
	static Sprite S(string n) => Resources.Load<Sprite>("menu/" + n);
	static Sprite[] Sprites(string n, int count) => global::Build.Sprites("menu/" + n, count);
	static RectTransform R(GameObject go) => (RectTransform)go.transform;
	static GameObject Ui(string name, Transform parent, params Type[] c) => global::Build.Ui(name, parent, c);
	/// <summary>
	/// Unlike the Transform overload, which accepts null to make a root, this one reads
	/// parent.transform and so needs a parent object.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, params Type[] c) => global::Build.Ui(name, parent.transform, c);
	/// <summary>
	/// Puts the object at anchored (x, y) and sets its active state. If an Image is among the
	/// components, it also gets the sprite named like the object, e.g. Node("ourgames", ...) shows
	/// "menu/ourgames".
	/// </summary>
	static GameObject Node(string name, GameObject parent, float x, float y, bool active = true, params Type[] c)
	{
		var go = global::Build.UiAt(name, parent, x, y, active, c);
		var img = go.GetComponent<Image>();
		if (img != null) img.sprite = S(name);
		return go;
	}
	static Text Txt(string name, GameObject parent, string text, float x = 0, float y = 0, bool active = true) =>
		global::Build.Label(name, parent, text, x, y, active);
	/// <summary>
	/// Node already gives the Image the sprite named after the object; the second assignment
	/// replaces it with the named sprite. This lets the name and the sprite differ, e.g. "left"
	/// drawn with "seg".
	/// </summary>
	static Image Img(string name, GameObject parent, string sprite, float x = 0, float y = 0, bool active = true, params Type[] more)
	{
		var go = Node(name, parent, x, y, active, typeof(Image));
		foreach (var t in more) go.AddComponent(t);
		var img = go.GetComponent<Image>();
		img.sprite = S(sprite);
		return img;
	}
	/// <summary>
	/// A button's image always uses the sprite with the button's own name.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, float x, float y, bool active = true) =>
		Img(name, parent, name, x, y, active, typeof(Button)).gameObject;
	/// <summary>
	/// Each sound is a child object at full volume; none is started here.
	/// </summary>
	static AudioSource Sound(string name, GameObject parent)
	{
		var a = global::Build.Obj(name, parent.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		a.volume = 1f;
		return a;
	}
	// Three segment images left/middle/right (SetPower, SetShield, SetSpeed).
	static Image[] Segs(GameObject parent)
	{
		// The segments sit 96 units apart, at x -96, 0 and 96 on the parent.
		return new[] { Img("left", parent, "seg", -96, 0), Img("middle", parent, "seg", 0, 0), Img("right", parent, "seg", 96, 0) };
	}
	/// <summary>
	/// The banner holds its own "congrats" sprite, a "liness" image and a "+10.000" text 64 units
	/// below. It is returned inactive, for the script that receives it to show.
	/// </summary>
	static GameObject Banner(GameObject parent)
	{
		var b = Node("congrats", parent, 0, 0, true, typeof(Image));
		Img("liness", b, "liness");
		Txt("text", b, "+10.000", 0, -64);
		b.SetActive(false);
		return b;
	}

	public static void Build()
	{
		// Registered before anything else, so a later request for "gifts/liness" finds this bare
		// object.
		var liness = new GameObject("liness");
		Host.RegisterPrefab("gifts/liness", liness);

		// HeadManager object
		var head = global::Build.Obj("HeadManager", null, typeof(HeadManager), typeof(AdmobAd), typeof(AdmobWait));
		var hm = head.GetComponent<HeadManager>();
		hm.pcome = Sound("pcome", head);
		hm.pgo = Sound("pgo", head);
		hm.music = Sound("music", head);
		// Music is the only sound started while building.
		hm.music.Play();

		// cameras
		var menucam = global::Build.Obj("MenuCamera", null, typeof(Camera));
		menucam.tag = "MainCamera";
		menucam.transform.position = new Vector3(0f, 2f, -48f);
		var hangarcam = global::Build.Obj("HangarCamera", null, typeof(Camera));
		hangarcam.tag = "MainCamera";
		hangarcam.transform.position = new Vector3(1027f, 4f, 124f);
		// Both cameras carry the MainCamera tag; hiding the hangar camera leaves the menu camera
		// as the active one.
		hangarcam.SetActive(false);
		hm.menucam = menucam.GetComponent<Camera>();
		hm.hangarcam = hangarcam.GetComponent<Camera>();

		// turntable with the eight crafts at its centre, all hidden: CraftTurn shows the selected one
		var crafts = global::Build.Obj("Crafts", null, typeof(CraftTurn));
		// Eight crafts, craft0 to craft7, each with an empty "model" child. All start hidden for
		// CraftTurn to reveal one.
		for (int i = 0; i < 8; i++)
		{
			var c = global::Build.Obj("craft" + i, crafts.transform);
			global::Build.Obj("model", c.transform);
			c.SetActive(false);
		}
		crafts.transform.localPosition = new Vector3(-4f, -6f, -32f);
		crafts.transform.localEulerAngles = new Vector3(0f, 55f, 0f);
		var turn = crafts.GetComponent<CraftTurn>();
		hm.crafts = crafts.transform;

		// main canvas
		var main = Ui("MainCanvas", (Transform)null, typeof(OurGames), typeof(ArrowActives));
		hm.maincanvas = R(main);
		hm.levelid = Txt("level", main, "1", -520, 300);
		hm.mymoney = Txt("money", main, "0", 520, 300);
		var larrow = Btn("leftarrow", main, -400, 0);
		var rarrow = Btn("rightarrow", main, 400, 0);
		var aa = main.GetComponent<ArrowActives>();
		aa.leftarrow = larrow;
		aa.rightarrow = rarrow;
		string[] mb = { "missions", "hangar", "shop", "options", "multi" };
		// Five buttons along y -260 at x = -400 + i * 200, which gives -400, -200, 0, 200 and 400.
		for (int i = 0; i < mb.Length; i++) Btn(mb[i], main, -400 + i * 200, -260);
		// The icon and the panel start hidden. OurGames gets both, and HeadManager also keeps the
		// panel.
		var ouricon = Btn("ouricon", main, 560, -280, false);
		var ourgames = Node("ourgames", main, 0, 0, false, typeof(Image));
		Btn("get", ourgames, 0, -120);
		Btn("close", ourgames, 280, 200);
		var og = main.GetComponent<OurGames>();
		og.ocon = R(ouricon);
		og.our = R(ourgames);
		hm.ourgames = R(ourgames);
		var multi = Node("multiplayer", main, 0, 0, false, typeof(Image));
		Btn("close", multi, 280, 200);
		string[] wb = { "deadwalley", "winter", "ocean" };
		// Three world buttons at x -200, 0 and 200.
		for (int i = 0; i < wb.Length; i++) Btn(wb[i], multi, -200 + i * 200, 0);
		hm.multiplayer = multi;

		// hangar canvas (a root: SetShield/SetSpeed send SetMoneyText to their root)
		var hangar = Ui("HangarCanvas", (Transform)null, typeof(SetCanvastTexts));
		var hmoney = Txt("money", hangar, "0", 520, 300);
		hangar.GetComponent<SetCanvastTexts>().money = hmoney;
		// One Text serves both as the hangar's money display and as CraftTurn's price text.
		turn.pricetext = hmoney;
		string[] hb = { "left", "right", "back", "falcons", "predators", "titans" };
		float[] hx = { -400, 400, -560, -200, 0, 200 }, hy = { 0, 0, 300, 300, 300, 300 };
		// Parallel arrays: button i sits at (hx[i], hy[i]). For example, "back" is at (-560, 300),
		// and the three class buttons are in a row at y 300.
		for (int i = 0; i < hb.Length; i++) Btn(hb[i], hangar, hx[i], hy[i]);
		// Power, shield and speed are first built directly on the hangar. They are moved under
		// props below, once props exists.
		var power = Ui("power", hangar, typeof(SetPower));
		var pw = power.GetComponent<SetPower>();
		var ps = Segs(power);
		pw.left = ps[0]; pw.middle = ps[1]; pw.right = ps[2];
		var shield = Ui("shield", hangar, typeof(SetShield), typeof(AudioSource));
		var sh = shield.GetComponent<SetShield>();
		ps = Segs(shield);
		sh.left = ps[0]; sh.middle = ps[1]; sh.right = ps[2];
		// Each upgrade row plays its own AudioSource as "taken" and has a plus button above its
		// left segment.
		sh.taken = shield.GetComponent<AudioSource>();
		sh.plus = R(Btn("plus", shield, -96, 32));
		sh.price = Txt("price", shield, "10.000", 200, 0);
		var speed = Ui("speed", hangar, typeof(SetSpeed), typeof(AudioSource));
		var sp = speed.GetComponent<SetSpeed>();
		ps = Segs(speed);
		sp.left = ps[0]; sp.middle = ps[1]; sp.right = ps[2];
		sp.taken = speed.GetComponent<AudioSource>();
		sp.plus = R(Btn("plus", speed, -96, 32));
		sp.price = Txt("price", speed, "10.000", 200, 0);
		var props = Ui("props", hangar, typeof(SetProperties));
		// After reparenting, the rows are placed at y 60, 0 and -60 within props.
		power.transform.parent = props.transform;
		shield.transform.parent = props.transform;
		speed.transform.parent = props.transform;
		R(power).anchoredPosition = new Vector2(0, 60);
		R(shield).anchoredPosition = new Vector2(0, 0);
		R(speed).anchoredPosition = new Vector2(0, -60);
		var sprop = props.GetComponent<SetProperties>();
		// Two logo sprites (logo0, logo1) with two name texts and two price texts, all at the
		// props origin. The logo image starts on "logo0".
		sprop.images = Sprites("logo", 2);
		sprop.name = new[] { Txt("name0", props, ""), Txt("name1", props, "") };
		sprop.price = new[] { Txt("price0", props, ""), Txt("price1", props, "") };
		sprop.logo = Img("logo", props, "logo0");
		var paybuy = Ui("paybuy", hangar, typeof(PayBuy));
		var pb = paybuy.GetComponent<PayBuy>();
		// PayBuy gets three sprites, paybuy0 to paybuy2, and its buy button starts on the first.
		// The same RectTransform is also handed to SetProperties and CraftTurn.
		pb.types = Sprites("paybuy", 3);
		pb.picon = Img("buy", paybuy, "paybuy0", 0, 0, true, typeof(Button));
		pb.price = R(Node("price", paybuy, 0, -48, true, typeof(Image)));
		sprop.paybuy = R(paybuy);
		turn.maincanvas = main.transform;
		turn.hancanvas = hangar.transform;
		turn.props = props.transform;
		turn.paybuy = R(paybuy);
		// Hidden only after everything under it is wired.
		hangar.SetActive(false);
		hm.canvas = R(hangar);

		// shop
		var shop = Ui("Shop", (Transform)null, typeof(ShopScroller), typeof(ShopPackManager));
		var smoney = Txt("money", shop, "0", 520, 300);
		// The shop's money text updates itself through a SetUiText that points back at the same
		// Text.
		smoney.gameObject.AddComponent<SetUiText>().txt = smoney;
		Btn("back", shop, -560, 300);
		var items = Node("items", shop, 0, 0);
		var scr = shop.GetComponent<ShopScroller>();
		scr.canvas = R(items);
		scr.mymny = R(smoney.gameObject);
		shop.GetComponent<ShopPackManager>().mymny = smoney;
		string[] kinds = { "bullet", "nitro", "xcoin", "xdis" };
		for (int k = 0; k < 4; k++)
		{
			// Four items stacked at y = 240 - k * 160: 240, 80, -80 and -240.
			var item = Node(kinds[k], items, 0, 240 - k * 160, true, typeof(AudioSource));
			var bars = new RectTransform[4];
			for (int b = 0; b < 4; b++)
			{
				// Each item has four bars, hidden at first, at x 110, 205, 300 and 395. Each bar's
				// FillAmount drives its own image.
				var bar = Img("bar" + b, item, "bar", 110 + b * 95, 0, false, typeof(FillAmount));
				bar.GetComponent<FillAmount>().imge = bar;
				bars[b] = R(bar.gameObject);
			}
			var take = R(Btn("take", item, 110, -16));
			// The "price0" label, plus its shadow "price1" as a child offset by (2, -2).
			var prices = global::Build.LabelAndShadow("price", item, "10.000", 110, -48);
			var filing = item.GetComponent<AudioSource>();
			// The index picks the manager type, and all four get the same fields. k = 3 falls to
			// the default and gets XDisManager.
			switch (k)
			{
			case 0: var bm = item.AddComponent<BulletManager>(); bm.liquids = bars; bm.take = take; bm.prices = prices; bm.mymny = smoney; bm.filing = filing; break;
			case 1: var nm = item.AddComponent<NitroManager>(); nm.liquids = bars; nm.take = take; nm.prices = prices; nm.mymny = smoney; nm.filing = filing; break;
			case 2: var xc = item.AddComponent<XCoinManager>(); xc.liquids = bars; xc.take = take; xc.prices = prices; xc.mymny = smoney; xc.filing = filing; break;
			default: var xd = item.AddComponent<XDisManager>(); xd.liquids = bars; xd.take = take; xd.prices = prices; xd.mymny = smoney; xd.filing = filing; break;
			}
		}
		shop.SetActive(false);
		hm.shopscene = shop;

		// options
		var opps = Ui("Options", (Transform)null, typeof(OppsManager));
		var om = opps.GetComponent<OppsManager>();
		// OppsManager gets the HeadManager root object itself, plus the two "onoff" sprites for
		// the music and sfx buttons.
		om.manager = head;
		om.choses = Sprites("onoff", 2);
		om.music = R(Btn("music", opps, 0, 60));
		om.sfx = R(Btn("sfx", opps, 0, -60));
		Btn("back", opps, -560, 300);
		opps.SetActive(false);
		hm.oppsscene = opps;

		// mission scene
		var mis = global::Build.Obj("MissionScene", null);
		// The mission scene has its own camera tagged MainCamera. It stays inactive with the rest
		// of this root until shown.
		var miscam = global::Build.Obj("Camera", mis.transform, typeof(Camera));
		miscam.tag = "MainCamera";
		var pc = global::Build.Obj("PackController", mis.transform, typeof(PackManager));
		var pm = pc.GetComponent<PackManager>();
		// PackManager has its own pcome/pgo sounds, separate from HeadManager's.
		pm.pcome = Sound("pcome", pc);
		pm.pgo = Sound("pgo", pc);

		// The common canvas is shared: PackManager, MisScroller and MissionTexts below all
		// reference it.
		var common = Ui("common", mis, typeof(SetCanvastTexts));
		common.GetComponent<SetCanvastTexts>().money = Txt("money", common, "0", 520, 300);
		common.SetActive(false);
		pm.commoncvs = R(common);

		var mcvs = Ui("missions", mis, typeof(MisScroller));
		var map = Node("map", mcvs, 0, 0, true, typeof(SetMissions));
		map.GetComponent<SetMissions>().selected = S("selected");
		// Marker heights cycle every six markers, e.g. marker 7 takes ys[1] = 40.
		float[] ys = { -40, 40, -40, 40, 0, 60 };
		// Eleven mission markers, 0 to 10, at x = i * 160. Their Button and Animator start
		// disabled, and each shows its number plus one.
		for (int i = 0; i <= 10; i++)
		{
			var mk = Img("" + i, map, "mission", i * 160, ys[i % 6], true, typeof(Button), typeof(Animator)).gameObject;
			mk.GetComponent<Button>().enabled = false;
			mk.GetComponent<Animator>().enabled = false;
			Txt("Text", mk, "" + (i + 1));
		}
		var arrow = Img("arrow", map, "arrow", 0, 48, false, typeof(MissionArrowMove)).gameObject;
		arrow.GetComponent<MissionArrowMove>().obje = R(arrow);
		int[] gifts = { 5, 13, 22, 38, 48, 60 };
		for (int g = 0; g < 6; g++)
		{
			// Six gifts at x = gifts[g] * 160, e.g. 38 * 160 = 6080. The last is named "gift6", so
			// the names run gift0 to gift4, then gift6.
			var gift = Img("gift" + (g == 5 ? 6 : g), map, "gift", gifts[g] * 160, 120, true, typeof(MissionGiftMove)).gameObject;
			gift.GetComponent<MissionGiftMove>().obje = R(gift);
			// Each gift has a "shine" child whose SupriseBox moves that child's own RectTransform.
			var shine = Img("shine", gift, "shine", 0, 0, true, typeof(SupriseBox)).gameObject;
			shine.GetComponent<SupriseBox>().obje = R(shine);
		}
		var ms = mcvs.GetComponent<MisScroller>();
		ms.manager = R(common);
		ms.misscvs = R(map);
		ms.congrins = R(Banner(mcvs));
		mcvs.SetActive(false);
		pm.missioncvs = R(mcvs);

		// The "def" canvas holds only a back button.
		var def = Ui("def", mis);
		Btn("back", def, -560, 300);
		def.SetActive(false);
		pm.defcvs = R(def);

		var play = Ui("play", mis, typeof(MissionTexts), typeof(AddNitroOnPlay));
		var mt = play.GetComponent<MissionTexts>();
		mt.mainmanager = head.transform;
		mt.manager = R(common);
		mt.addnitor = R(play);
		// Nine mission picture sprites, mimage0 to mimage8.
		mt.images = Sprites("mimage", 9);
		mt.mission = Txt("mission", play, "", 0, 160);
		mt.level = Txt("level", play, "", 0, 240);
		mt.money = Txt("money", play, "0", 520, 300);
		// This money Text also becomes PackManager's pmymny below, so both scripts write to one
		// label.
		mt.money.gameObject.AddComponent<SetUiText>().txt = mt.money;
		mt.tabela = R(Img("picture", play, "picture", -300, 0).gameObject);
		mt.play = Btn("playbtn", play, 400, -260).GetComponent<Button>();
		Btn("back", play, -560, 300);
		var an = play.GetComponent<AddNitroOnPlay>();
		// The "add" and "coin" images start hidden; the take button between them is visible.
		an.add = R(Img("add", play, "add", 300, -120, false).gameObject);
		an.coin = R(Img("coin", play, "coin", 360, -120, false).gameObject);
		an.take = R(Btn("take", play, 240, -120));
		pm.nitrom = Txt("count", play, "x0", 240, -60);
		pm.pmymny = mt.money;
		// The nitro animation starts hidden at the same spot as the "x0" count text.
		var nanim = Img("nitroanim", play, "nitroanim", 240, -60, false, typeof(Animator), typeof(AnimPlayer)).gameObject;
		pm.nitronim = R(nanim);
		mt.congrins = R(Banner(play));
		play.SetActive(false);
		pm.playcvs = R(play);
		// The whole mission tree is hidden; HeadManager reaches it through misscene.
		mis.SetActive(false);
		hm.misscene = mis;
	}
}
