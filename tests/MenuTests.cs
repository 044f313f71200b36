/*
 * Drives the level-0 menu by sending the messages its buttons would send to HeadManager, Crafts,
 * PackController and item objects, then reads texts, sprites, activity and PlayerPrefs back by
 * path. Page switches are delayed, so tests wait 16, 17, 18, 23 or 24 frames, and asserting one
 * frame before the switch checks the delay itself. Returning seeds the saved state of a player
 * past first launch; Record logs every loaded level while still building the menu for level 0;
 * PlayedWorld combines them to see which flying world a mission loads. Money texts put dots
 * between thousands on every screen tested.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu (level 0) as the example builds it: one test per job, then the rules they rest on.</summary>
public class MenuTests : GameTest {

	const string Map = "MissionScene/missions/map";

	static string Txt(string path) { return Get<Text>(path).text; }
	static string Spr(string path) { return Get<Image>(path).sprite.name; }
	/// <summary>
	/// activeInHierarchy, so a child of a hidden page reads as off even when its own flag is set.
	/// </summary>
	static bool On(string path) { return At(path).activeInHierarchy; }
	static Vector2 Pos(string path) { return ((RectTransform)At(path).transform).anchoredPosition; }
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static AudioSource Sound(string name) { return Get<AudioSource>("HeadManager/" + name); }

	/// <summary>
	/// defskills 1 marks defaults as already saved so first-launch values do not overwrite the
	/// seeds; cps0 2 makes craft 0 owned and selected, where 1 means owned only and 0 not owned.
	/// </summary>
	static void Returning(int money) {
		PlayerPrefs.SetInt("defskills", 1);
		PlayerPrefs.SetInt("cps0", 2);
		PlayerPrefs.SetInt("money", money);
	}

	// a button press on the HeadManager object, then the frames its page switch waits
	static void Open(string message, int frames) {
		Send("HeadManager", message);
		Host.Frames(frames);
	}

	/// <summary>
	/// One frame after loading lets start-up work run: defaults saved, music started, turntable
	/// showing the selected craft.
	/// </summary>
	static void Menu(string message = null, int frames = 0) {
		Host.LoadLevel(0);
		Host.Frame();
		if (message != null) Open(message, frames);
	}

	static List<int> Record() {
		var levels = new List<int>();
		// Level 0 is still built so tests can return to the menu; other levels only have their
		// number logged, and levels.Last() shows what the game asked to load.
		Host.LevelBuilder = level => { levels.Add(level); if (level == 0) MenuScene.Build(); };
		return levels;
	}

	static void Times(int n, string path, string message) {
		for (int i = 0; i < n; i++) Send(path, message);
	}

	[Fact]
	public void FirstLaunchSavesDefaultsAndTheMenuShowsLevelMoneyAndVolumes() {
		Host.LoadLevel(0);
		Assert.Equal("1", Txt("MainCanvas/level"));
		Assert.Equal("0", Txt("MainCanvas/money"));
		Host.Frame();
		foreach (string key in new[] { "money", "nitrotime", "bultime", "xcointime", "xdistime", "nitrocnt", "crfselid" })
			Assert.Equal(0, Host.Prefs[key]);
		Assert.Equal(1, Pref("defskills"));
		Assert.Equal(2, Pref("cps0"));
		Assert.Equal(0.15f, Sound("music").volume);
		Assert.True(Sound("music").isPlaying);
		Assert.Equal(0.25f, Sound("pcome").volume);
		Assert.Equal(0.25f, Sound("pgo").volume);
		Assert.True(On("Crafts/craft0"));
		Assert.False(On("Crafts/craft1"));
		// a later launch keeps the saved state
		PlayerPrefs.SetInt("missionid", 11);
		PlayerPrefs.SetInt("money", 20500);
		PlayerPrefs.SetInt("msc", 1);
		Menu();
		Assert.Equal("12", Txt("MainCanvas/level"));
		Assert.Equal("20.500", Txt("MainCanvas/money"));
		Assert.Equal(20500, Pref("money"));
		Assert.Equal(0f, Sound("music").volume);
	}

	[Fact]
	public void PagesSwitchAfter16Or24FramesAndTheBackKeyQuits() {
		Menu();
		// The page-in sound plays at once while the switch waits 16 frames; the 15-frame check
		// proves the shop is still hidden.
		Send("HeadManager", "OpenShop");
		Assert.True(Sound("pcome").isPlaying);
		Host.Frames(15);
		Assert.False(On("Shop"));
		Host.Frame();
		Assert.True(On("Shop"));
		Assert.True(On("HangarCamera"));
		Assert.False(On("MainCanvas"));
		Assert.True(Sound("pgo").isPlaying);
		Open("OpenMainOfShop", 16);
		Assert.False(On("Shop"));
		Assert.True(On("MainCanvas"));
		// The mission page waits 24 frames, and escape sets Host.Quit on the next frame.
		Open("OpenMissionScene", 23);
		Assert.False(On("MissionScene"));
		Host.Frame();
		Assert.True(On("MissionScene"));
		Assert.False(On("MenuCamera"));
		Host.HoldKey("escape");
		Host.Frame();
		Assert.True(Host.Quit);
	}

	[Fact]
	public void OurGamesIconAfter128FramesOpensTheStoreAndIsRemoved() {
		Host.LoadLevel(0);
		// The icon stays hidden for 127 frames and appears on the 128th.
		Host.Frames(127);
		Assert.False(On("MainCanvas/ouricon"));
		Host.Frame();
		Assert.True(On("MainCanvas/ouricon"));
		Open("GetOurGames", 16);
		Assert.True(On("MainCanvas/ourgames"));
		// The click logs the store link and hides the panel; the icon, the panel and the OurGames
		// component are all destroyed a frame later.
		Send("HeadManager", "ClickedOurGame");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.examplestudio.sampleapp", Host.Lines);
		Assert.False(On("MainCanvas/ourgames"));
		Host.Frame();
		Assert.Null(At("MainCanvas/ouricon"));
		Assert.Null(At("MainCanvas/ourgames"));
		Assert.Null(Get<OurGames>("MainCanvas"));
	}

	[Fact]
	public void MusicAndSoundTogglesAreSavedAndKeptOnTheNextLaunch() {
		// onoff0 is the on sprite and onoff1 the off one; a pref of 1 means muted.
		Menu("OpenOptionScene", 16);
		Assert.Equal("menu/onoff0", Spr("Options/music"));
		Send("Options", "SetMusic");
		Assert.Equal("menu/onoff1", Spr("Options/music"));
		Assert.Equal(1, Pref("msc"));
		Assert.Equal(0f, Sound("music").volume);
		// Muting drops the volume to 0 but leaves the music source playing.
		Assert.EndsWith("sound=playing volume=0.00", Program.Shows(At("HeadManager/music")));
		Send("Options", "SetSfx");
		Assert.Equal("menu/onoff1", Spr("Options/sfx"));
		Assert.Equal(1, Pref("sfx"));
		Assert.Equal(0f, Sound("pcome").volume);
		Assert.Equal(0f, Sound("pgo").volume);
		Send("Options", "SetMusic");
		Assert.Equal(0, Pref("msc"));
		Assert.Equal(0.15f, Sound("music").volume);
		// A fresh load restores both choices: music back on at 0.15, effects still silent.
		Menu("OpenOptionScene", 16);
		Assert.Equal(0.15f, Sound("music").volume);
		Assert.Equal(0f, Sound("pgo").volume);
		Assert.Equal("menu/onoff0", Spr("Options/music"));
		Assert.Equal("menu/onoff1", Spr("Options/sfx"));
	}

	[Fact]
	public void HangarBrowsingShowsCardBarsArrowsAndTurnsTheCraft() {
		Menu();
		// main menu arrows: none left of craft 0, none right of craft 7
		Assert.False(On("MainCanvas/leftarrow"));
		Send("Crafts", "GoRight");
		Assert.True(On("MainCanvas/leftarrow"));
		Times(5, "Crafts", "GoRight");
		Assert.True(On("MainCanvas/rightarrow"));
		Times(2, "Crafts", "GoRight");
		Assert.True(On("Crafts/craft7"));
		Assert.False(On("Crafts/craft6"));
		Assert.False(On("MainCanvas/rightarrow"));
		Assert.True(On("MainCanvas/leftarrow"));
		Times(7, "Crafts", "GoLeft");
		Assert.True(On("Crafts/craft0"));
		Assert.False(On("MainCanvas/leftarrow"));
		Assert.True(On("MainCanvas/rightarrow"));
		// the hangar opens with the card of the craft on the turntable
		Times(3, "Crafts", "GoRight");
		// The extra frame after the 16-frame switch gives the card time to fill for the craft now
		// on the turntable.
		Open("OpenSelectScene", 16);
		Host.Frame();
		Assert.True(On("HangarCanvas"));
		Assert.True(On("HangarCamera"));
		Assert.False(On("MenuCamera"));
		Assert.True(On("Crafts/craft3"));
		Assert.Equal("SKY TIGER", Txt("HangarCanvas/props/name0"));
		Assert.Equal("40.000", Txt("HangarCanvas/props/price1"));
		Assert.Equal("menu/paybuy0", Spr("HangarCanvas/paybuy/buy"));
		Assert.False(On("HangarCanvas/props/power/right"));
		// SetPredators jumps to craft 4, whose card uses name1, price0 and logo1 where craft 3
		// used name0 and price1.
		Send("Crafts", "SetPredators");
		Assert.True(On("Crafts/craft4"));
		Assert.Equal("COMMANDER 77", Txt("HangarCanvas/props/name1"));
		Assert.Equal("100.000", Txt("HangarCanvas/props/price0"));
		Assert.Equal("menu/logo1", Spr("HangarCanvas/props/logo"));
		Assert.Equal("menu/paybuy0", Spr("HangarCanvas/paybuy/buy"));
		Assert.True(On("HangarCanvas/paybuy/price"));
		Assert.True(On("HangarCanvas/props/power/right"));
		Send("Crafts", "GoRight");
		Assert.Equal("RED SKULL", Txt("HangarCanvas/props/name0"));
		// the turntable spins 0.256 degrees a frame, a drag adds 1.28 per pixel
		float y = At("Crafts").transform.localEulerAngles.y;
		Host.Frames(10);
		Assert.Equal(y - 2.56f, At("Crafts").transform.localEulerAngles.y, 2);
		Host.Touch(TouchPhase.Moved, 640, 360, 10, 0);
		Host.Frame();
		Assert.Equal(y - 2.56f - 12.8f - 0.256f, At("Crafts").transform.localEulerAngles.y, 2);
		// back to the menu shows the selected craft again
		Open("OpenMainOfSelect", 24);
		Assert.True(On("MainCanvas"));
		Assert.True(On("Crafts/craft0"));
		Assert.False(On("Crafts/craft5"));
		Assert.False(On("MainCanvas/leftarrow"));
		Assert.True(On("MainCanvas/rightarrow"));
		Assert.Equal(new Vector3(-4, -6, -32), At("Crafts").transform.localPosition);
		Assert.Equal(Vector3.zero, At("Crafts/craft0").transform.localPosition);
	}

	[Fact]
	public void BuyingACraftTakesItsPriceAndAnOwnedOneIsSelectedForFree() {
		// With 30000, craft 1 at 10000 leaves 20000 and becomes selected: paybuy2, a disabled
		// button, no price and a line effect gone within 70 frames.
		Returning(30000);
		Menu("OpenSelectScene", 16);
		Send("Crafts", "GoRight");
		Assert.Equal("menu/paybuy0", Spr("HangarCanvas/paybuy/buy"));
		Send("Crafts", "TakedCraft");
		Assert.Equal(20000, Pref("money"));
		Assert.Equal("20.000", Txt("HangarCanvas/money"));
		Assert.Equal(1, Pref("crfselid"));
		Assert.Equal("menu/paybuy2", Spr("HangarCanvas/paybuy/buy"));
		Assert.False(Get<Button>("HangarCanvas/paybuy/buy").enabled);
		Assert.False(On("HangarCanvas/paybuy/price"));
		Assert.NotNull(At("Crafts/craft1/liness(Clone)"));
		Host.Frames(70);
		Assert.Null(At("Crafts/craft1/liness(Clone)"));
		// Craft 0 is now owned but not selected, so it shows paybuy1, and taking it selects it
		// without spending.
		Send("Crafts", "GoLeft");
		Assert.Equal("menu/paybuy1", Spr("HangarCanvas/paybuy/buy"));
		Assert.True(Get<Button>("HangarCanvas/paybuy/buy").enabled);
		Send("Crafts", "TakedCraft");
		Assert.Equal(0, Pref("crfselid"));
		Assert.Equal(20000, Pref("money"));
		Assert.Equal("menu/paybuy2", Spr("HangarCanvas/paybuy/buy"));
	}

	[Fact]
	public void ShieldAndSpeedLevelsAreBoughtAndShownPerCraft() {
		Returning(100000);
		Menu("OpenSelectScene", 16);
		Host.Frame();
		const string shield = "HangarCanvas/props/shield", speed = "HangarCanvas/props/speed";
		Assert.False(On(shield + "/left"));
		// The plus button moves 96 to the right per level, from −96 at level 0 to 0 at level 1.
		Assert.Equal(new Vector2(-96, 32), Pos(shield + "/plus"));
		Send(shield, "ShiledOnClick");
		Assert.Equal(90000, Pref("money"));
		Assert.Equal("90.000", Txt("HangarCanvas/money"));
		// Keys are "cp", then 1 for shield or 2 for speed, then the craft id.
		Assert.Equal(1, Pref("cp10"));
		Assert.True(On(shield + "/left"));
		Assert.False(On(shield + "/middle"));
		Assert.Equal(new Vector2(0, 32), Pos(shield + "/plus"));
		Assert.Equal("20.000", Txt(shield + "/price"));
		Assert.True(Get<AudioSource>(shield).isPlaying);
		Send(shield, "ShiledOnClick");
		Send(speed, "SpeedOnClick");
		// 90000 − 20000 for the second shield level − 10000 for the first speed level = 60000; the
		// next shield level is priced at 50000.
		Assert.Equal(60000, Pref("money"));
		Assert.Equal(2, Pref("cp10"));
		Assert.Equal(1, Pref("cp20"));
		Assert.Equal("50.000", Txt(shield + "/price"));
		// Levels belong to one craft: craft 1 shows none and the first price again, and craft 0
		// keeps its own on return.
		Send("Crafts", "GoRight");
		Assert.False(On(shield + "/left"));
		Assert.False(On(speed + "/left"));
		Assert.Equal("10.000", Txt(shield + "/price"));
		Send("Crafts", "GoLeft");
		Assert.True(On(shield + "/middle"));
		Assert.True(On(speed + "/left"));
		Assert.False(On(speed + "/middle"));
	}

	[Fact]
	public void ShopUpgradeFillsABarMovesTheButtonAndScrolls() {
		Returning(15000);
		Menu("OpenShop", 17);
		const string bullet = "Shop/items/bullet";
		Assert.Equal("15.000", Txt("Shop/money"));
		Assert.False(On(bullet + "/bar0"));
		// 15000 − 10000 = 5000, and the take button moves 95 to the right, from 110 to 205.
		Send(bullet, "TakedBullet");
		Assert.Equal(5000, Pref("money"));
		Assert.Equal(1, Pref("bultime"));
		Assert.Equal("5.000", Txt("Shop/money"));
		Assert.Equal(new Vector2(205, -16), Pos(bullet + "/take"));
		Assert.Equal("20.000", Txt(bullet + "/price0"));
		Assert.True(Get<AudioSource>(bullet).isPlaying);
		Host.Frames(25);
		// The new bar fills over time, half full after 25 frames and full by 65.
		Assert.Equal(0.5f, Get<Image>(bullet + "/bar0").fillAmount, 3);
		Host.Frames(40);
		Assert.True(Get<Image>(bullet + "/bar0").fillAmount >= 1f);
		// 5000 is short of the next 20000
		Send(bullet, "TakedBullet");
		Assert.Equal(5000, Pref("money"));
		Assert.Equal(1, Pref("bultime"));
		Host.Touch(TouchPhase.Began, 640, 360);
		Host.Frame();
		Host.Touch(TouchPhase.Moved, 640, 370, 0, 10);
		Host.Frame();
		// A 10-pixel vertical drag moves the list 3.75, that is 0.375 per pixel.
		Assert.Equal(3.75f, Pos("Shop/items").y, 3);
		// released below 64, the list springs back up toward 64
		Host.Touch(TouchPhase.Ended, 640, 370);
		Host.Frames(60);
		Assert.InRange(Pos("Shop/items").y, 56f, 64f);
	}

	[Fact]
	public void MissionMapShowsMarkersDoneMarksArrowGiftsAndScrolls() {
		// With mission 6 and giftid 5, markers through 6 are done, 7 is locked, and the first gift
		// is gone.
		Returning(0);
		PlayerPrefs.SetInt("missionid", 6);
		PlayerPrefs.SetInt("giftid", 5);
		Menu("OpenMissionScene", 24);
		Assert.True(On("MissionScene/missions"));
		Assert.True(On("MissionScene/common"));
		Assert.False(On("MissionScene/play"));
		// The map opens scrolled to x = −320 toward the current mission.
		Assert.Equal(-320f, Pos(Map).x);
		Host.Frame();
		// Markers 0 to 59 are labelled one-based, so "60" sits on marker 59 and no marker 60
		// exists.
		Assert.Equal("60", Txt(Map + "/59/Text"));
		Assert.Null(At(Map + "/60"));
		// Marker 11 is placed at 5 × 160 + 960 = 1760 on x and 60 on y.
		Assert.Equal(new Vector2(5 * 160 + 960, 60), Pos(Map + "/11"));
		Assert.Equal("menu/selected", Spr(Map + "/5"));
		Assert.Equal("menu/selected", Spr(Map + "/6"));
		Assert.Equal("menu/mission", Spr(Map + "/7"));
		Assert.True(Get<Button>(Map + "/6").enabled);
		Assert.False(Get<Button>(Map + "/7").enabled);
		Assert.True(Get<Animator>(Map + "/9").enabled);
		Assert.False(Get<Animator>(Map + "/10").enabled);
		Assert.Null(At(Map + "/gift0"));
		// After one frame the remaining gift has bobbed to 120.3 and its shine has turned 1
		// degree.
		Assert.Equal(120.3f, Pos(Map + "/gift1").y, 3);
		Assert.Equal(1f, At(Map + "/gift1/shine").transform.eulerAngles.z, 3);
		Host.Frames(88);
		// The arrow over the current marker appears on the 89th frame and settles at (0, 53) five
		// frames later.
		Assert.False(On(Map + "/6/arrow"));
		Host.Frame();
		Assert.True(On(Map + "/6/arrow"));
		Host.Frames(5);
		Assert.Equal(new Vector2(0, 53), Pos(Map + "/6/arrow"));
		Host.Touch(TouchPhase.Began, 640, 360);
		Host.Frame();
		Host.Touch(TouchPhase.Moved, 630, 360, -10, 0);
		Host.Frame();
		// A −10 pixel drag moves the map −5, half a pixel per pixel.
		Assert.Equal(-325f, Pos(Map).x, 3);
	}

	[Theory]
	[InlineData(57, 57)]
	[InlineData(60, 59)]
	public void MissionsNearOrPastTheLastMarkerFocusWithinTheMap(int mission, int current) {
		Returning(0);
		PlayerPrefs.SetInt("missionid", mission);
		PlayerPrefs.SetInt("giftid", 60);
		Menu("OpenMissionScene", 24);
		Host.Frame();
		Assert.Equal("menu/selected", Spr(Map + "/" + (current - 1)));
		Assert.Equal("menu/selected", Spr(Map + "/" + current));
		Assert.True(Get<Button>(Map + "/" + current).enabled);
		Assert.False(Get<Animator>(Map + "/50").enabled);
		Assert.True(Get<Animator>(Map + "/51").enabled);
		Assert.True(Get<Animator>(Map + "/59").enabled);
		Host.Frames(90);
		Assert.True(On(Map + "/" + current + "/arrow"));
		Send("MissionScene/PackController", "OpenPlayCvs");
		Host.Frames(16);
		Assert.True(On("MissionScene/play"));
		// The play screen's level text comes from the mission itself, not the clamped marker, so
		// mission 60 shows "Level 61".
		Assert.Equal("Level " + (mission + 1), Txt("MissionScene/play/level"));
	}

	[Fact]
	public void PlayScreenShowsTheMissionSellsNitroAndLoadsTheWorld() {
		List<int> levels = Record();
		Returning(12000);
		PlayerPrefs.SetInt("missionid", 3);
		Menu("OpenMissionScene", 24);
		Send("MissionScene/PackController", "OpenPlayCvs");
		Host.Frames(16);
		const string play = "MissionScene/play";
		Assert.True(On(play));
		Assert.False(On("MissionScene/missions"));
		// Mission 3's text matches the trap-shooting mission counted during flight.
		Assert.Equal("Shoot 10 Traps", Txt(play + "/mission"));
		Assert.Equal("Level 4", Txt(play + "/level"));
		Assert.Equal("12.000", Txt(play + "/money"));
		Assert.Equal("textures/mimage/3", Spr(play + "/picture"));
		Assert.Equal("x0", Txt(play + "/count"));
		Assert.True(On(play + "/add"));
		Assert.False(Get<Button>(play + "/playbtn").enabled);
		// The play button stays disabled for 79 frames and is enabled on the 80th.
		Host.Frames(79);
		Assert.False(Get<Button>(play + "/playbtn").enabled);
		Host.Frame();
		Assert.True(Get<Button>(play + "/playbtn").enabled);
		// One nitro costs 5000: 12000 becomes 7000 and the count x1 survives leaving and reopening
		// the screen.
		Send("MissionScene/PackController", "AddToNitro");
		Assert.Equal(7000, Pref("money"));
		Assert.Equal("7.000", Txt(play + "/money"));
		Assert.Equal(1, Pref("nitrocnt"));
		Assert.Equal("x1", Txt(play + "/count"));
		Assert.True(On(play + "/nitroanim"));
		Assert.Equal("play", Get<Animator>(play + "/nitroanim").state);
		Send("MissionScene/PackController", "OpenDefaults");
		Host.Frames(16);
		Assert.False(On(play));
		Send("MissionScene/PackController", "OpenPlayCvs");
		Host.Frames(16);
		Assert.Equal("x1", Txt(play + "/count"));
		Send("MissionScene/PackController", "OpenGameScene");
		// The world loads on the 24th frame after OpenGameScene, so level 0 is still last after
		// 23.
		Host.Frames(23);
		Assert.Equal(0, levels.Last());
		Host.Frame();
		Assert.Equal(1, levels.Last());
	}

	[Fact]
	public void WorldShortcutsLoadTheirWorldAfter24Frames() {
		List<int> levels = Record();
		foreach ((string message, int world) in new[] { ("DeadWalley", 1), ("WinterisComing", 2), ("OceanWalley", 3) }) {
			// Each shortcut on the multiplayer panel loads its world 24 frames after it is sent.
			Menu("GetMultiPlayer", 16);
			Assert.True(On("MainCanvas/multiplayer"));
			Open(message, 23);
			Assert.Equal(0, levels.Last());
			Host.Frame();
			Assert.Equal(world, levels.Last());
		}
	}

	[Theory]
	[InlineData(999, "999")]
	[InlineData(20050, "20.050")]
	[InlineData(1002003, "1.002.003")]
	public void MoneyTextsPutDotsBetweenThousandsAndKeepInnerZeros(int money, string shown) {
		Returning(money);
		Host.LoadLevel(0);
		Assert.Equal(shown, Txt("MainCanvas/money"));
		// SetUi and SetMissionId are called directly so those texts are filled before any frame
		// runs.
		Get<SetUiText>("Shop/money").SetUi();
		Assert.Equal(shown, Txt("Shop/money"));
		Get<MissionTexts>("MissionScene/play").SetMissionId();
		Assert.Equal(shown, Txt("MissionScene/play/money"));
		Host.Frame();
		Open("OpenSelectScene", 16);
		Assert.Equal(shown, Txt("HangarCanvas/money"));
		// CraftTurn's own format, after buying craft 1 for 10000
		PlayerPrefs.SetInt("money", money + 10000);
		Send("Crafts", "GoRight");
		Send("Crafts", "TakedCraft");
		Assert.Equal(shown, Txt("HangarCanvas/money"));
	}

	[Theory]
	[InlineData("bullet", "TakedBullet", "bultime")]
	[InlineData("nitro", "TakedNitro", "nitrotime")]
	[InlineData("xcoin", "TakedxCoin", "xcointime")]
	[InlineData("xdis", "TakedxDis", "xdistime")]
	public void ShopUpgradesCost10_20_30_50ThousandAndStopAtFour(string item, string buy, string key) {
		// 109999 pays 10000, 20000 and 30000 to leave 49999, one short of the fourth step at
		// 50000.
		Returning(109999);
		Menu("OpenShop", 17);
		string p = "Shop/items/" + item;
		int[] prices = { 10000, 20000, 30000, 50000 };
		string[] shown = { "10.000", "20.000", "30.000", "50.000" };
		int money = 109999;
		for (int i = 0; i < 3; i++) {
			// The take button moves 95 to the right per level, starting at 110.
			Assert.Equal(new Vector2(110 + 95 * i, -16), Pos(p + "/take"));
			Assert.Equal(shown[i], Txt(p + "/price0"));
			Assert.Equal(shown[i], Txt(p + "/price0/price1"));
			Send(p, buy);
			money -= prices[i];
			Assert.Equal(money, Pref("money"));
			Assert.Equal(i + 1, Pref(key));
			Assert.True(On(p + "/bar" + i));
		}
		Assert.Equal("50.000", Txt(p + "/price0"));
		// 49999 is one short of the fourth step
		Send(p, buy);
		Assert.Equal(49999, Pref("money"));
		Assert.Equal(3, Pref(key));
		Assert.False(On(p + "/bar3"));
		PlayerPrefs.SetInt("money", 50000);
		Send(p, buy);
		// The fourth level removes the button and price a frame later, leaving no Text children
		// under the item.
		Host.Frame();
		Assert.Equal(0, Pref("money"));
		Assert.Equal(4, Pref(key));
		Assert.Null(At(p + "/take"));
		Assert.Null(At(p + "/price0"));
		Assert.DoesNotContain(At(p).transform.Cast<Transform>(), t => t.GetComponent<Text>() != null);
		// the next visit shows four full bars and no button
		Menu("OpenShop", 18);
		for (int b = 0; b < 4; b++) Assert.Equal(1f, Get<Image>(p + "/bar" + b).fillAmount);
		Assert.Null(At(p + "/take"));
		Assert.Null(At(p + "/price0"));
	}

	[Theory]
	[InlineData(1, 10000, "BLUE STAR", "10.000")]
	[InlineData(2, 20000, "OLD BOY", "20.000")]
	[InlineData(3, 40000, "SKY TIGER", "40.000")]
	[InlineData(4, 100000, "COMMANDER 77", "100.000")]
	[InlineData(5, 120000, "RED SKULL", "120.000")]
	[InlineData(6, 150000, "AIR SHARK", "150.000")]
	[InlineData(7, 250000, "THUNDER", "250.000")]
	public void ACraftCostsItsListedPriceAndShortMoneyChangesNothing(int craft, int price, string name, string shown) {
		// One short of the price leaves every pref and the buy sprite as they were; the exact
		// price buys, empties money, selects the craft and demotes craft 0 to owned.
		Returning(price - 1);
		Menu("OpenSelectScene", 16);
		Times(craft, "Crafts", "GoRight");
		Assert.Equal(name, Txt("HangarCanvas/props/name0"));
		Assert.Equal(shown, Txt("HangarCanvas/props/price0"));
		Send("Crafts", "TakedCraft");
		Assert.Equal(price - 1, Pref("money"));
		Assert.Equal(0, Pref("crfselid"));
		Assert.Equal(0, Pref("cps" + craft));
		Assert.Equal("menu/paybuy0", Spr("HangarCanvas/paybuy/buy"));
		PlayerPrefs.SetInt("money", price);
		Send("Crafts", "TakedCraft");
		Assert.Equal(0, Pref("money"));
		Assert.Equal(craft, Pref("crfselid"));
		Assert.Equal(2, Pref("cps" + craft));
		Assert.Equal(1, Pref("cps0"));
		Assert.Equal("menu/paybuy2", Spr("HangarCanvas/paybuy/buy"));
	}

	[Fact]
	public void SelectingAnOwnedCraftSwapsSelectedAndOwnedAndIsKeptOnTheNextLaunch() {
		Returning(5000);
		PlayerPrefs.SetInt("cps3", 1);
		Menu("OpenSelectScene", 16);
		Times(3, "Crafts", "GoRight");
		Assert.Equal("menu/paybuy1", Spr("HangarCanvas/paybuy/buy"));
		Assert.False(On("HangarCanvas/paybuy/price"));
		// Taking an owned craft swaps selected and owned for free, and a second take of the
		// already-selected craft changes nothing.
		Send("Crafts", "TakedCraft");
		Send("Crafts", "TakedCraft");
		Assert.Equal(3, Pref("crfselid"));
		Assert.Equal(2, Pref("cps3"));
		Assert.Equal(1, Pref("cps0"));
		Assert.Equal(5000, Pref("money"));
		Times(3, "Crafts", "GoLeft");
		Assert.Equal("menu/paybuy1", Spr("HangarCanvas/paybuy/buy"));
		Open("OpenMainOfSelect", 24);
		Assert.True(On("Crafts/craft3"));
		// A fresh load shows craft 3, read back from crfselid, on the turntable.
		Menu("OpenSelectScene", 16);
		Assert.True(On("Crafts/craft3"));
		Assert.False(On("Crafts/craft0"));
		Assert.Equal("SKY TIGER", Txt("HangarCanvas/props/name0"));
		Assert.Equal("menu/paybuy2", Spr("HangarCanvas/paybuy/buy"));
	}

	/// <summary>
	/// Opens the mission scene, sends OpenGameScene, waits the 24 frames the load needs and returns
	/// the level number it asked for.
	/// </summary>
	static int PlayedWorld(List<int> levels, int mission) {
		PlayerPrefs.SetInt("missionid", mission);
		Menu("OpenMissionScene", 24);
		Send("MissionScene/PackController", "OpenGameScene");
		Host.Frames(24);
		return levels.Last();
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(4, 2)]
	[InlineData(5, 3)]
	[InlineData(6, 2)]
	[InlineData(7, 4)]
	public void MissionsUpTo7LoadTheirFixedWorld(int mission, int world) {
		Returning(0);
		Assert.Equal(world, PlayedWorld(Record(), mission));
		Assert.Equal(world, Pref("previous"));
	}

	[Fact]
	public void PastMission7TheWorldIsRandomButNeverThePreviousOne() {
		List<int> levels = Record();
		Returning(0);
		var seen = new HashSet<int>();
		for (int i = 0; i < 24; i++) {
			// "previous" cycles through 1 to 4; each of 24 missions past 7 must pick a world from
			// 1 to 4 other than it, write it back, and across the run all four worlds are seen.
			int previous = i % 4 + 1;
			PlayerPrefs.SetInt("previous", previous);
			int world = PlayedWorld(levels, 8 + i);
			Assert.InRange(world, 1, 4);
			Assert.NotEqual(previous, world);
			Assert.Equal(world, Pref("previous"));
			seen.Add(world);
		}
		Assert.Equal(4, seen.Count);
	}

	[Fact]
	public void TheMissionGiftGives10000OnceOnTheMapOrThePlayScreen() {
		Returning(0);
		PlayerPrefs.SetInt("missionid", 5);
		Menu("OpenMissionScene", 24);
		// The gift pays out on the 12th frame after the page switch, setting giftid to the mission
		// and showing the banner and new money.
		Host.Frames(11);
		Assert.Equal(0, Pref("money"));
		Host.Frame();
		Assert.Equal(10000, Pref("money"));
		Assert.Equal(5, Pref("giftid"));
		Assert.True(On("MissionScene/missions/congrats"));
		Assert.Equal("10.000", Txt("MissionScene/common/money"));
		// the play screen and a later visit give nothing more
		Send("MissionScene/PackController", "OpenPlayCvs");
		Host.Frames(30);
		// Opening the play screen and revisiting the map later pay nothing more and show no
		// banner.
		Menu("OpenMissionScene", 60);
		Assert.Equal(10000, Pref("money"));
		Assert.False(On("MissionScene/missions/congrats"));
		// the next gift (mission 13) comes on the play screen when a won mission opens it directly
		PlayerPrefs.SetInt("missionid", 13);
		// "Next" makes the load open the play screen directly; mission 13's gift is paid on its
		// 13th frame there.
		PlayerPrefs.SetInt("Next", 1);
		Host.LoadLevel(0);
		Host.Frames(12);
		Assert.Equal(10000, Pref("money"));
		Host.Frame();
		Assert.Equal(20000, Pref("money"));
		Assert.Equal(13, Pref("giftid"));
		Assert.True(On("MissionScene/play/congrats"));
		Assert.Equal("20.000", Txt("MissionScene/play/money"));
		Send("MissionScene/PackController", "OpenDefaults");
		Host.Frames(40);
		Assert.Equal(20000, Pref("money"));
		// Leaving the play screen shows the map with gift1 removed and gift2 still in place.
		Assert.Null(At(Map + "/gift1"));
		Assert.NotNull(At(Map + "/gift2"));
	}

	[Fact]
	public void KeyVGivesTheMapGiftAndItsBannerGoesAfterFiveSeconds() {
		Returning(0);
		PlayerPrefs.SetInt("missionid", 5);
		// giftid is already 5, so nothing is paid automatically; "v" pays 10000 anyway and leaves
		// giftid unchanged.
		PlayerPrefs.SetInt("giftid", 5);
		Menu("OpenMissionScene", 24);
		Host.Frames(40);
		Assert.Equal(0, Pref("money"));
		Assert.False(On("MissionScene/missions/congrats"));
		Host.HoldKey("v");
		Host.Frame();
		Assert.Equal(10000, Pref("money"));
		Assert.Equal("10.000", Txt("MissionScene/common/money"));
		Assert.True(On("MissionScene/missions/congrats"));
		Assert.Equal(5, Pref("giftid"));
		// The banner is destroyed after 301 frames, about five seconds at 60 a second.
		Host.Frames(301);
		Assert.Null(At("MissionScene/missions/congrats"));
		// the gifts still on the map bob and turn
		float y = Pos(Map + "/gift1").y;
		Host.Frame();
		// Remaining gifts bob 0.3 a frame.
		Assert.Equal(0.3f, System.Math.Abs(Pos(Map + "/gift1").y - y), 3);
	}
}
