using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The world's screens (levels 1-4) as the example builds them: one test per job, then the rules they rest on.</summary>
public class ScreenTests : GameTest {

	const string G = "GameCanvas/", Craft = "AllController/plane/craft";

	static string Txt(string path) { return Get<Text>(path).text; }
	static string Spr(string path) { return Get<Image>(path).sprite.name; }
	static string Anim(string path) { return Get<Animator>(path).state; }
	static bool On(string path) { return At(path) != null && At(path).activeInHierarchy; }
	static bool Enabled(string path) { return Get<Button>(path).enabled; }
	static Vector3 Rig() { return At("AllController").transform.position; }
	static int Shown(string line) { return Host.Lines.Count(l => l.StartsWith(line)); }

	// level 1 with the tutorial done; the loading bar is filled at once, so the rig flies from the third frame
	static void Fly(int mission = 0) {
		PlayerPrefs.SetInt("dotuto", 1);
		PlayerPrefs.SetInt("missionid", mission);
		Host.LoadLevel(1);
		Host.Frame();
		Get<Image>(G + "loading/bar").fillAmount = 1;
		Host.Frames(2);
	}

	// a trap of the last sector, taken out of it and put on the craft for one frame
	static void Hit() {
		Transform trap = At("Walley/sector7").transform.Find("trap");
		trap.parent = null;
		trap.position = At(Craft).transform.position;
		Host.Frame();
		trap.gameObject.SetActive(false);
	}

	static void Crash() { Hit(); Hit(); }

	static void Press(string path, int frames = 0) {
		Send(G + path, "Click");
		Host.Frames(frames);
	}

	static List<int> Record() {
		var levels = new List<int>();
		Host.LevelBuilder = levels.Add;
		return levels;
	}

	// takes an object out of its sector and puts it beside the craft, inside the collector's reach but not the craft's
	static void Bring(string path) {
		Transform t = At(path).transform;
		t.parent = null;
		t.position = At(Craft).transform.position + new Vector3(20, 0, 0);
		Host.Frame();
	}

	[Fact]
	public void DistanceMissionCountsOnTheRoadTextAndCompletesAtItsGoal() {
		Fly(1);
		Host.Frames(5);
		Assert.Equal("64 / 50000", Txt(G + "gamepack/gameup/road0"));
		Assert.False(On(G + "gamepack/gameleft/mission"));
		for (int i = 0; i < 5; i++) Send("AllController", "GetDx2");  // five dx2 boxes: 64 x 32 a step
		Host.Frames(120);
		Assert.Equal("49216 / 50000", Txt(G + "gamepack/gameup/road1"));
		Assert.Equal(1, PlayerPrefs.GetInt("missionid"));
		Host.Frames(4);
		Assert.Equal("51264 / 50000", Txt(G + "gamepack/gameup/road0"));
		Assert.Equal(2, PlayerPrefs.GetInt("missionid"));
		foreach (string p in new[] { "gameup", "gamedown", "gameleft", "gameright" })
			Assert.Equal("continue", Anim(G + "gamepack/" + p));
		// done: the rig flies on at 256 a second and the craft ignores traps
		Vector3 at = Rig();
		Hit();
		Assert.Equal(256f / 60, Rig().z - at.z, 3);
		Assert.Null(At("Detonator(Clone)"));
		Host.Frames(29);
		Assert.False(On(G + "comppack"));
		Host.Frame();
		Assert.True(On(G + "comppack"));
		Assert.False(On(G + "gamepack"));
	}

	[Fact]
	public void TwoTrapHitsExplodeTheCraftAndTheContinueOfferFollows() {
		Fly();
		Hit();
		Assert.Equal("world/power0", Spr(G + "gamepack/gamedown/power"));
		Assert.Equal("vibra", Anim("AllController/Main Camera"));
		Assert.Null(At("Detonator(Clone)"));
		Vector3 at = At(Craft).transform.position;
		Hit();
		GameObject det = At("Detonator(Clone)");
		Assert.Equal(at, det.transform.position);
		Assert.False(Get<SphereCollider>(Craft).enabled);
		Assert.False(On(G + "gamepack/gamedown/power"));
		Assert.False(Get<AudioSource>("AllController/sounds/biplane").isPlaying);
		Assert.Equal(200, PlayerPrefs.GetInt("bullcount"));
		Vector3 rig = Rig();
		Host.Frames(32);
		Assert.Equal(rig, Rig());
		Assert.False(At("AllController/plane").activeSelf);
		// the final canvas waits for the rounded level time to pass crash time + 2, then 16 frames
		Host.Frames(108);
		Assert.False(On(G + "continuepack"));
		Host.Frames(30);
		Assert.True(On(G + "continuepack"));
		Assert.False(On(G + "gamepack"));
		Assert.Equal("5", Txt(G + "continuepack/Continue/num0"));
		Assert.True(On(G + "continuepack/Continue/video"));
	}

	// crash at once, then the frames until the continue pack is up
	static void CrashToOffer() {
		Crash();
		Host.Frames(170);
	}

	[Fact]
	public void ContinueCountdownRunsDownFromFiveAndLeadsToTheFailedScreen() {
		Fly();
		CrashToOffer();
		foreach (string p in new[] { "gameup", "gamedown", "gameleft", "gameright" })
			Assert.Equal("continue", Anim(G + "gamepack/" + p));
		Image ring = Get<Image>(G + "continuepack/Continue/circle");
		float fill = ring.fillAmount;
		Assert.Equal("5", Get<FillCircle>(G + "continuepack/Continue").nums[1].text);
		Host.Frames(10);
		Assert.Equal(fill - 0.032f, ring.fillAmount, 4);
		Host.Frames(20);
		Assert.Equal("4", Txt(G + "continuepack/Continue/num0"));
		Host.Frames(270);
		Assert.Equal("1", Txt(G + "continuepack/Continue/num0"));
		Assert.Null(Anim(G + "continuepack"));
		Host.Frames(10);
		Assert.Equal("filled", Anim(G + "continuepack"));
		Assert.False(On(G + "continuepack/Continue/num0"));
		Assert.False(Get<FillCircle>(G + "continuepack/Continue").nums[1].gameObject.activeInHierarchy);
		Assert.False(On(G + "failpack"));
		Host.Frames(16);
		Assert.False(On(G + "continuepack"));
		Assert.True(On(G + "failpack"));
	}

	[Fact]
	public void FailedScreenCountsScoreAndCoinsThenEnablesItsButtonsAtTheAd() {
		PlayerPrefs.SetInt("money", 100);
		Fly();
		Host.Frames(60);
		for (int i = 0; i < 3; i++) Bring("Walley/sector0/coin" + i);
		CrashToOffer();
		Press("continuepack/skip", 16);
		Assert.True(On(G + "failpack"));
		Assert.Equal(103, PlayerPrefs.GetInt("money"));
		// panels every 8 frames from 16, the score counts in 32 steps from frame 48, then the coins
		Host.Frames(48);
		Assert.True(On(G + "failpack/prepack"));
		Assert.Equal("26", Txt(G + "failpack/scored/score"));
		Host.Frames(33);
		Assert.Equal("0.832", Txt(G + "failpack/scored/score"));
		Assert.Equal("3", Txt(G + "failpack/wincoin/coins"));
		Assert.False(On(G + "failpack/home"));
		Host.Frames(32);
		Assert.False(Enabled(G + "failpack/home") || Enabled(G + "failpack/next"));
		// the ad comes 48 frames after the next button, and AdmobWait enables both
		Host.Frames(46);
		Assert.False(Enabled(G + "failpack/next"));
		Host.Frame();
		Assert.Equal(1, Shown("AdMob interstitial shown"));
		Assert.True(Enabled(G + "failpack/home") && Enabled(G + "failpack/next"));
		var levels = Record();
		Press("failpack/home", 15);
		Assert.Empty(levels);
		Host.Frame();
		Assert.Equal(new[] { 0 }, levels);
	}

	[Fact]
	public void CompleteScreenAddsTheBonusFillsPrestigeAndNextGoesToTheMenu() {
		const string C = G + "comppack/";
		PlayerPrefs.SetInt("money", 100);
		Fly(9);
		for (int i = 0; i < 4; i++) Bring("Walley/sector0/coin" + i);
		Bring("Walley/sector2/plusbox");
		Assert.Equal(10, PlayerPrefs.GetInt("missionid"));
		Host.Frames(31);
		Assert.True(On(G + "comppack"));
		// the bar fills for as long as its random share takes, then the money comes
		for (int i = 0; i < 200 && PlayerPrefs.GetInt("money") == 100; i++) Host.Frame();
		// 4 coins and the bonus: 80 for craft 0, 40 a mission (11), a quarter of the coins
		Assert.Equal(100 + 4 + 80 + 440 + 1, PlayerPrefs.GetInt("money"));
		int fill = PlayerPrefs.GetInt("pregrate");
		Assert.InRange(fill, 8, 16);
		Assert.InRange(Get<Image>(C + "CompleteCvs/bar").fillAmount, fill / 100f, fill / 100f + 0.004f);
		Host.Frames(66);
		Assert.Equal("525", Txt(C + "wincoin/coins"));
		// the first prestige: its icon plays, the prestige pack replaces the complete pack for 128 frames
		Host.Frames(63);
		Assert.Equal(1, PlayerPrefs.GetInt("firstpreg"));
		Assert.Equal("play", Anim(C + "CompleteCvs/picon"));
		Assert.True(On(G + "prespack"));
		Assert.False(At(C.TrimEnd('/')).activeSelf);
		Assert.Null(Get<Animator>(C + "cap"));
		Host.Frames(128);
		Assert.True(On(G + "comppack/CompleteCvs/picon"));
		Assert.False(On(G + "prespack") || Enabled(C + "next"));
		Host.Frames(48);
		Assert.True(Enabled(C + "next"));
		var levels = Record();
		Press("comppack/next", 16);
		Assert.Equal(new[] { 0 }, levels);
		Assert.Equal(1, PlayerPrefs.GetInt("Next"));
	}

	[Fact]
	public void PauseStopsTheRigAndResumeCountsDownFromThree() {
		Fly();
		Host.Frames(30);
		Press("gamepack/gameup/pause");
		Vector3 at = Rig();
		Assert.False(Get<AudioSource>("AllController/sounds/biplane").isPlaying);
		Host.Frames(16);
		Assert.Equal(at, Rig());
		Assert.True(On(G + "pausepack"));
		Assert.False(On(G + "gamepack"));
		Assert.Equal("Level 1", Txt(G + "pausepack/level"));
		Assert.Equal("0 / 50", Txt(G + "pausepack/counts"));
		Assert.Equal("textures/mimage/0", Spr(G + "pausepack/tabela"));
		Press("pausepack/resume", 16);
		Assert.False(On(G + "pausepack"));
		Assert.Equal("3", Txt(G + "gamepack/countdown"));
		foreach (string n in new[] { "2", "1" }) {
			Host.Frames(32);
			Assert.Equal(n, Txt(G + "gamepack/countdown"));
		}
		Host.Frames(32);
		Assert.False(On(G + "gamepack/countdown"));
		Assert.Equal(at, Rig());
		Host.Frame();
		Assert.Equal(520f / 60, Rig().z - at.z, 3);
	}

	[Fact]
	public void AFireFingerLiftedDuringThePauseStopsFiringAndFreesTheNextTouch() {
		Fly();
		Host.Touch(TouchPhase.Began, 1200, 90);
		Host.Frame();
		Press("gamepack/gameup/pause", 16);
		// the finger lifts behind the pause pack, where the game never sees it end
		Press("pausepack/resume", 130);
		Assert.False(Get<AudioSource>("AllController/sounds/shotgun").isPlaying);
		string bullets = Txt(G + "gamepack/gamedown/bullets");
		Host.Frames(10);
		Assert.Equal(bullets, Txt(G + "gamepack/gamedown/bullets"));
		RectTransform stick = (RectTransform)At(G + "gamepack/joystick").transform;
		float x = stick.anchoredPosition.x;
		Host.Touch(TouchPhase.Moved, 200, 100, 10, 0);
		Host.Frame();
		Assert.Equal(x + 40, stick.anchoredPosition.x);
	}

	[Fact]
	public void AScoreOf0EndsItsCountOnTheCompleteAndFailedScreensToo() {
		foreach (string pack in new[] { "comppack", "failpack" }) {
			// completed, or crashed, before the first metre counts
			Fly();
			if (pack == "comppack") Send("AllController", "MissionCompleted");
			else {
				CrashToOffer();
				Press("continuepack/skip");
			}
			for (int i = 0; i < 600 && !On(G + pack + "/next"); i++) Host.Frame();
			Assert.Equal("0.000", Txt(G + pack + "/scored/score"));
			Assert.True(On(G + pack + "/next"));
		}
	}

	[Fact]
	public void FirstStartRunsTheTutorialHintsAndFollowingThemStartsTheFlight() {
		const string T = G + "gamepack/tutorial/";
		Host.LoadLevel(1);
		Host.Frame();
		Get<Image>(G + "loading/bar").fillAmount = 1;
		Assert.Equal("Practice Starting...", Txt(T + "text0"));
		Host.Frames(128);
		Assert.Equal("Scroll Right", Txt(T + "text1"));
		Assert.Equal("toright", Anim(T + "scroll"));
		// each hint followed by a swipe on the stick (moved, then lifted): right, left, down, up
		var moves = new[] { (3f, 0f, "Scroll Left", "toleft"), (-3f, 0f, "Scroll Down", "todown"), (0f, -5f, "Scroll Up", "toup"), (0f, 5f, "Touch Side", "tohalf") };
		foreach (var (dx, dy, text, state) in moves) {
			Host.Touch(TouchPhase.Moved, 200, 200, dx, dy);
			Host.Frame();
			Host.Touch(TouchPhase.Ended, 200, 200);
			Host.Frames(3);
			Assert.Equal(text, Txt(T + "text0"));
			Assert.Equal(state, Anim(T + (state == "tohalf" ? "touch" : "scroll")));
		}
		Host.Touch(TouchPhase.Began, 1200, 270);
		Host.Frames(3);
		Assert.Equal("Touch Fire", Txt(T + "text0"));
		Assert.Equal("tohit", Anim(T + "touch"));
		Assert.True(At("AllController/mine").activeSelf);
		Host.Touch(TouchPhase.Began, 1200, 90);
		Host.Frames(33);
		Assert.Null(At(T + "touch"));
		Assert.Equal("You are ready...", Txt(T + "text0"));
		Assert.False(Host.Prefs.ContainsKey("dotuto"));
		Vector3 at = Rig();
		Host.Frames(160);
		Assert.Equal(1, PlayerPrefs.GetInt("dotuto"));
		Assert.Null(At(T.TrimEnd('/')));
		Assert.Equal(at, Rig());
		Host.Frames(130);
		Assert.True(Rig().z > at.z);
	}

	[Fact]
	public void CompleteScreenShowsOneInterstitialAndTheVideoZoneIsConfigured() {
		PlayerPrefs.SetInt("firstpreg", 1);
		Fly(9);
		Assert.True(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"));
		Assert.False(AdColony.IsVideoAvailable("other"));
		Host.Frames(10);
		Bring("Walley/sector2/plusbox");
		Assert.False(AdMob.isInterstitalReady());
		Host.Frames(32);
		Assert.True(AdMob.isInterstitalReady());
		// no prestige: the ad comes 96 frames after the next button shows, AdmobWait enables the buttons and leaves
		for (int i = 0; i < 400 && !On(G + "comppack/next"); i++) Host.Frame();
		Host.Frames(94);
		Assert.False(Enabled(G + "comppack/next"));
		Host.Frame();
		Assert.Equal(1, Shown("AdMob interstitial shown"));
		Assert.True(Enabled(G + "comppack/home") && Enabled(G + "comppack/next"));
		Assert.Null(Get<AdmobWait>(G + "comppack"));
		Host.Frames(40);
		Assert.Equal(1, Shown("AdMob"));
	}

	static readonly string[] Kinds = { "Coins", "Miles", "Time Attack", "Traps", "Rings", "Nitro", "Shields", "Bullet", "Health" };

	[Fact]
	public void CollectorSetsUpEveryMissionAsMissionTextsStatesItsGoal() {
		var flight = new Dictionary<int, string[]>();
		Fly();
		Press("gamepack/gameup/pause", 16);
		// the pause pack stays open, and PauseWorked refreshes it with the collector's mission: level, goal, type picture
		for (int id = 0; id <= 61; id++) {
			PlayerPrefs.SetInt("missionid", id);
			At(Craft + "/collector").transform.parent = At("AllController").transform;
			Send("AllController/collector", "SetColParent");
			Send("AllController", "PauseWorked");
			Assert.Equal("Level " + (id + 1), Txt(G + "pausepack/level"));
			flight[id] = new[] { Txt(G + "pausepack/counts").Split(" / ")[1], Spr(G + "pausepack/tabela") };
		}
		Host.LoadLevel(0);
		var texts = Get<MissionTexts>("MissionScene/play");
		for (int id = 0; id <= 61; id++) {
			PlayerPrefs.SetInt("missionid", id);
			texts.SetMissionId();
			string goal = Txt("MissionScene/play/mission");
			int kind = System.Array.FindIndex(Kinds, goal.Contains);
			Assert.Equal(flight[id][1], "textures/mimage/" + kind);
			Assert.Equal(flight[id][1], Spr("MissionScene/play/picture"));
			Assert.Equal(flight[id][0], Regex.Match(goal, @"\d[\d.]*").Value.Replace(".", ""));
		}
	}

	[Fact]
	public void WithNoneOrOneCoinTheCompleteScreenFillsPrestigeOnceByItsMissionsRule() {
		foreach (int coins in new[] { 0, 1 }) {
			PlayerPrefs.SetInt("pregrate", 0);
			Fly(2);
			Host.Frames(70);
			if (coins == 1) Bring("Walley/sector0/coin0");
			Assert.Equal("" + coins, Txt(G + "gamepack/gameup/coin0"));
			// what the time mission does at its 60 seconds
			Send("AllController", "MissionCompleted");
			Host.Frames(550);
			Assert.True(On(G + "comppack/next") && Enabled(G + "comppack/next"));
			// mission index 2 is one of the first four: 26 to 31, once, and nothing more with the bonus count
			Assert.InRange(PlayerPrefs.GetInt("pregrate"), 26, 31);
		}
	}

	public class Bar : MonoBehaviour {
		public List<int> fills = new List<int>();
		void FillInBar(int n) { fills.Add(n); }
	}

	// the complete pack alone, its prestige bar a recorder; returns the fills sent once the coins are counted
	static List<int> Fills(int mission, int coins) {
		Host.LevelBuilder = level => {
			var cp = Build.Ui("pack", null, typeof(CompletePackManager), typeof(AudioSource)).GetComponent<CompletePackManager>();
			RectTransform Part(string name) => (RectTransform)Build.Ui(name, cp.transform, typeof(Button), typeof(Text)).transform;
			cp.cap = Part("cap"); cp.scored = Part("scored"); cp.wincoin = Part("wincoin"); cp.prepack = Part("prepack");
			cp.home = Part("home"); cp.next = Part("next");
			cp.score = cp.scored.GetComponent<Text>(); cp.coins = cp.wincoin.GetComponent<Text>();
			cp.piehit = cp.counter = cp.GetComponent<AudioSource>();
			cp.prestige = (RectTransform)Build.Ui("bar", null, typeof(Bar)).transform;
		};
		PlayerPrefs.SetInt("missionid", mission);
		Host.LoadLevel(5);
		Send("pack", "SetSometimes", new[] { 6400, coins });
		Host.Frames(130);
		return Get<Bar>("bar").fills;
	}

	[Fact]
	public void PrestigeFillIsRandom8To16And26To31ForTheFirstMissions() {
		var seen = new SortedSet<int>();
		for (int id = 0; id < 60; id++)
			for (int n = 0; n < 6; n++) {
				var fills = Fills(id, 40 + n);
				Assert.Single(fills);
				// missionid as read at the fill, already raised by the completion: the first four ids get 26-31
				int o = (id + 1) * 4 % 10;
				if (id <= 3) Assert.InRange(fills[0], 26, 31);
				else Assert.InRange(fills[0], System.Math.Max(8, o + 4), System.Math.Min(16, o + 15));
				seen.Add(fills[0]);
			}
		Assert.Equal(Enumerable.Range(8, 9).Concat(Enumerable.Range(26, 6)), seen);
	}

	[Fact]
	public void ContinueVideoShowsOnceAndASecondCrashGoesStraightToTheFailedScreen() {
		PlayerPrefs.SetInt("previous", 2);
		Fly();
		Host.Frames(10);
		CrashToOffer();
		Press("continuepack/Continue/video");
		Press("continuepack/Continue/video");
		Assert.Equal(1, Shown("AdColony video shown in zone YOUR_ADCOLONY_ZONE_ID"));
		Host.Frames(16);
		Assert.False(On(G + "continuepack"));
		// the HUD panels are enabled again, their Animators back at the default state
		foreach (string p in new[] { "gameup", "gamedown", "gameleft", "gameright" })
			Assert.Null(Anim(G + "gamepack/" + p));
		Assert.True(On(Craft));
		Assert.True(Get<SphereCollider>(Craft).enabled);
		Assert.Equal("world/power0", Spr(G + "gamepack/gamedown/power"));
		Vector3 at = Rig();
		Host.Frames(96);
		Assert.Equal(at, Rig());
		Host.Frame();
		Assert.True(Rig().z > at.z);
		// the continue gave back one hit
		Hit();
		Assert.Equal(2, Host.Roots.Count(r => r.name == "Detonator(Clone)"));
		for (int i = 0; i < 190; i++) {
			Host.Frame();
			Assert.False(On(G + "continuepack"));
		}
		Assert.True(On(G + "failpack"));
		Assert.Equal(1, Shown("AdColony"));
		// replay builds the previous world again, where the video is offered anew
		Host.Frames(160);
		Press("failpack/next", 16);
		Assert.NotNull(At("Scenery/WinterisComing"));
		Assert.Equal(0, PlayerPrefs.GetInt("watchcnt"));
	}

	[Fact]
	public void AStoneFallingOnTheCraftsLaneIsTheCrashingHitAndTheVideoContinueHidesIt() {
		Fly();
		Hit();
		// on the left lane, the rig put on each waypoint up to 13, from where it flies to the stone of waypoint 14
		At(Craft).transform.localPosition = new Vector3(-56, 0, 0);
		Transform rig = At("AllController").transform;
		for (int n = 0; n <= 13; n++) {
			rig.position = At("Walley/way" + n).transform.position;
			Host.Frame();
		}
		GameObject stone = At("Walley/stone0");
		for (int f = 0; f < 60 && At("Detonator(Clone)") == null; f++) Host.Frame();
		Assert.NotNull(At("Detonator(Clone)"));
		Assert.True(stone.GetComponent<Rigidbody>().useGravity);
		Host.Frames(170);
		Press("continuepack/Continue/video", 16);
		Assert.False(stone.activeSelf);
		Assert.True(On(Craft));
	}

	[Fact]
	public void PausedSecondsAreLeftOutOfTimeMissions() {
		const string Time = G + "gamepack/gameup/timeack/time0";
		Fly(2);
		Send(Craft, "SetShibox");
		Host.Frames(69);
		Assert.Equal("1 / 60", Txt(Time));
		Press("gamepack/gameup/pause", 136);
		Assert.Equal("1 / 60", Txt(G + "pausepack/counts"));
		Assert.Equal("textures/mimage/2", Spr(G + "pausepack/tabela"));
		// stopped from 1.2 s to the end of the countdown at 5.3 s: 4 seconds left out
		Press("pausepack/resume", 112);
		Host.Frames(60);
		Assert.Equal("2 / 60", Txt(Time));
		// PauseWorked and PauseFinished directly: 2 seconds stopped, 2 left out
		Send("AllController", "PauseWorked");
		Vector3 at = Rig();
		Host.Frames(120);
		Assert.Equal(at, Rig());
		Send("AllController", "PauseFinished");
		Host.Frames(60);
		Assert.Equal("3 / 60", Txt(Time));
	}

	[Fact]
	public void VideoContinueLeavesTheStoppedSecondsOutOfTimeMissions() {
		const string Time = G + "gamepack/gameup/timeack/time0";
		Fly(2);
		Host.Frames(60);
		CrashToOffer();
		Press("continuepack/Continue/video", 113);
		Host.Frames(60);
		Assert.Equal("2 / 60", Txt(Time));
	}
}
