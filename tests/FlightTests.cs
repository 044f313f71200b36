using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The flying world (levels 1-4) as the example builds it: start, course, controls, pickups, camera, and the rules under them.</summary>
public class FlightTests : GameTest {

	const string Rig = "AllController", Craft = "AllController/plane/craft", Model = Craft + "/craft", Cam = "AllController/Main Camera";
	const string Pack = "GameCanvas/gamepack", Bars = Pack + "/powerbars";

	// dotuto=1 (tutorial done); frames=202 runs the loading bar out, so the rig flies from the next frame
	static void Load(int craft = 0, int mission = 0, int frames = 1) {
		PlayerPrefs.SetInt("dotuto", 1);
		PlayerPrefs.SetInt("crfselid", craft);
		PlayerPrefs.SetInt("missionid", mission);
		Host.LoadLevel(1);
		Host.Frames(frames);
	}

	static string Txt(string path) { return Get<Text>(path).text; }
	static Vector3 CraftAt => At(Craft).transform.position;
	static float Z => At(Rig).transform.position.z;
	static float Bank => Yaw(At(Model).transform.localEulerAngles.z);
	static float Yaw(float a) { return a > 180 ? a - 360 : a; }

	// a small trigger of its own root on the craft for one frame
	static void Hit(string tag = "trap") {
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = CraftAt;
		go.AddComponent<SphereCollider>().radius = 2;
		Host.Frame();
		go.SetActive(false);
	}

	// within the collector's reach (32) but not the craft's (6), which would count any box as a hit
	static void Pick(string path) {
		At(path).transform.position = CraftAt + new Vector3(20, 0, 0);
		Host.Frame();
		Assert.False(At(path).activeSelf);
	}

	[Fact]
	public void LevelStartFillsTheLoadingBarThenShowsTheCraftOfCrfselidTheMissionAndBullets() {
		PlayerPrefs.SetInt("bullcount", 7);
		Load(craft: 5, mission: 0, frames: 0);
		Get<Text>(Pack + "/gamedown/bullets").text = "";
		Host.Frames(100);
		Assert.Equal(0.5f, Get<Image>("GameCanvas/loading/bar").fillAmount, 3);
		Assert.False(At(Pack + "/gameup").activeSelf);
		Assert.NotNull(At(Model + "/model5"));
		Assert.NotNull(At(Craft + "/collector"));
		Assert.Null(At(Pack + "/tutorial"));
		Assert.Equal("200", Txt(Pack + "/gamedown/bullets"));
		Assert.Equal(200, Host.Prefs["bullcount"]);
		Assert.Equal("0 / 50", Txt(Pack + "/gameup/coin0"));
		Assert.False(At(Pack + "/gameleft/mission").activeSelf);
		// crafts 4-7 take 3 hits: the third power sprite
		Assert.Equal("world/power2", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Assert.Equal(0f, Z);
		Host.Frames(102);
		Assert.False(At("GameCanvas/loading").activeSelf);
		foreach (string p in new[] { "gameup", "gamedown", "gameleft", "gameright" }) Assert.True(At(Pack + "/" + p).activeSelf);
		Assert.True(Get<AudioSource>("GameCanvas/sounds/packcome").isPlaying);
		Assert.True(Get<AudioSource>(Rig + "/sounds/biplane").isPlaying);
		Host.Frame();
		Assert.Equal(520f / 60, Z, 3);
	}

	[Fact]
	public void FlightCountsDistanceSwitchesSectorsTurnsAtRotateWaysDropsStonesAndLoops() {
		Load(frames: 202);
		Host.Frames(10);
		Assert.Equal(10 * 520f / 60, Z, 2);
		Assert.Equal("128", Txt(Pack + "/gameup/road0"));
		Assert.Equal("128", Txt(Pack + "/gameup/road1"));
		for (int k = 0; k < 8; k++) Assert.True(At("Walley/sector" + k).activeSelf);
		// walk the course: the rig put on each waypoint asks for the next; the shield keeps the traps off
		Send(Craft, "SetShibox");
		At("Walley/sector0/coin0").SetActive(false);
		Transform rig = At(Rig).transform;
		Rigidbody stone = Get<Rigidbody>("Walley/stone0");
		for (int n = 0; n < 72; n++) {
			Vector3 way = At("Walley/way" + n).transform.position, next = At("Walley/way" + (n + 1) % 72).transform.position;
			rig.position = way;
			Host.Frame();
			string tag = At("Walley/way" + (n + 1) % 72).tag;
			if (tag.StartsWith("rotate")) {
				Assert.Equal(int.Parse(tag.Substring(6)) * 45f, rig.eulerAngles.y, 1);
				Assert.True(Vector3.Distance(rig.position + rig.forward * 400, next) < 1);
			}
			Assert.Equal(n >= 13, stone.useGravity);
			// after "lastway" the sectors are switched on again
			if (n == 70) Assert.True(At("Walley/sector0/coin0").activeSelf);
		}
		Assert.True(stone.transform.position.y < 22);
		Host.Frame();
		Assert.Equal(0f, rig.eulerAngles.y, 1);
		Assert.Equal(520f / 60, rig.position.z - At("Walley/way71").transform.position.z, 1);
	}

	[Fact]
	public void TouchesSteerAndBankTheCraftHalfRollItAndFire() {
		Load(frames: 202);
		Transform craft = At(Craft).transform;
		// a swipe right on the stick: the craft slides right, banked, and levels once the finger lifts
		Host.Touch(TouchPhase.Moved, 200, 100, 10, 0);
		Host.Frames(10);
		Assert.True(craft.localPosition.x > 20);
		Assert.InRange(Bank, -30f, -20f);
		Host.Touch(TouchPhase.Ended, 200, 100);
		Host.Frames(40);
		float x = craft.localPosition.x;
		Assert.InRange(Bank, -0.5f, 0.5f);
		Host.Frames(5);
		Assert.Equal(x, craft.localPosition.x);
		// the half-roll zone: 90 degrees while the finger stays, back on release
		Host.Touch(TouchPhase.Began, 1200, 270);
		Host.Frames(60);
		Assert.Equal(-90f, Bank, 0);
		Host.Touch(TouchPhase.Ended, 1200, 270);
		Host.Frames(60);
		Assert.InRange(Bank, -0.5f, 0.5f);
		// the fire zone: a pair of shots at once, then every 5 frames while held
		Host.Touch(TouchPhase.Began, 1200, 90);
		Host.Frame();
		Assert.Equal("199", Txt(Pack + "/gamedown/bullets"));
		Assert.Equal(2, Host.Roots.FindAll(r => r.name == "fuse(Clone)").Count);
		Assert.True(Get<AudioSource>(Rig + "/sounds/shotgun").isPlaying);
		Host.Frames(10);
		Assert.Equal("197", Txt(Pack + "/gamedown/bullets"));
		Host.Touch(TouchPhase.Ended, 1200, 90);
		Host.Frames(10);
		Assert.Equal("197", Txt(Pack + "/gamedown/bullets"));
		Assert.True(Get<AudioSource>(Rig + "/sounds/shotfin").isPlaying);
	}

	[Fact]
	public void ALiftedStickFingerLetsTheStickEaseBackToCentreAloneOrBesideAFireFinger() {
		Load(frames: 202);
		RectTransform stick = (RectTransform)At(Pack + "/joystick").transform;
		float centre = stick.anchoredPosition.x;
		foreach (bool fire in new[] { false, true }) {
			if (fire) {
				Host.Touch(TouchPhase.Began, 1200, 90);
				Host.Frame();
				Host.Touch(TouchPhase.Stationary, 1200, 90);
			}
			float x = stick.anchoredPosition.x;
			Host.Touch(TouchPhase.Moved, 200, 100, 10, 0);
			Host.Frame();
			Assert.Equal(x + 40, stick.anchoredPosition.x);
			if (fire) Host.Touch(TouchPhase.Stationary, 1200, 90);
			Host.Touch(TouchPhase.Ended, 200, 100);
			Host.Frames(30);
			Assert.InRange(stick.anchoredPosition.x, centre - 1, centre + 1);
		}
	}

	[Fact]
	public void AShotClearsTheTrapAheadOnATurnedSideOnceAndLeavesAFireThatGoesAway() {
		Load(mission: 3, frames: 202);
		Send(Rig, "Rotate1");
		Vector3 ahead = At(Rig).transform.forward * 150;
		GameObject trap = At("Walley/sector0/trap");
		Send(Pack + "/gameright/fire", "Click");
		trap.transform.position = CraftAt + ahead;
		Host.Frame();
		Assert.False(trap.activeSelf);
		GameObject fire = Host.Roots.Find(r => r.name == "fireng(Clone)");
		Assert.Equal(trap.transform.position, fire.transform.position);
		// the shot that hit is gone; its pair flies on
		Assert.Single(Host.Roots.FindAll(r => r.name == "fuse(Clone)"));
		// the trap mission counts it
		Assert.Equal("1 / 10", Txt(Pack + "/gameleft/mission/mistext0"));
		Host.Frames(64);
		Assert.True(fire != null);
		Host.Frame();
		Assert.True(fire == null);
		// a trap just above the shots' path, off their rays: both shots meet it in one frame, and it counts once
		GameObject high = At("Walley/sector1/trap");
		Send(Pack + "/gameright/fire", "Click");
		high.transform.position = CraftAt + ahead + Vector3.up * 10;
		Host.Frames(9);
		Assert.False(high.activeSelf);
		Assert.Equal("2 / 10", Txt(Pack + "/gameleft/mission/mistext0"));
	}

	[Fact]
	public void BoxesGiveBulletsDoubleCoinsHealthDoubleDistanceShieldAndNitroWithDrainingBars() {
		PlayerPrefs.SetInt("bultime", 2);
		Load(frames: 65);
		Pick("Walley/sector0/bullbox");
		Assert.Equal("230", Txt(Pack + "/gamedown/bullets"));
		Pick("Walley/sector2/gx2box");
		Pick("Walley/sector0/coin0");
		Assert.Equal("2 / 50", Txt(Pack + "/gameup/coin0"));
		Hit();
		Assert.Equal("world/power0", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Pick("Walley/sector2/plusbox");
		Assert.Equal("world/power1", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Pick("Walley/sector1/dx2box");
		Pick("Walley/sector1/shibox");
		Hit();
		Assert.Equal("world/power1", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Pick("Walley/sector0/nitrobox");
		Assert.Equal("fow", Get<Animator>(Cam).state);
		foreach (string b in new[] { "gx2bar", "dx2bar", "shieldbar", "nitrobar" }) Assert.True(At(Bars + "/" + b).activeSelf);
		// nitro: speed +10%, distance x4 on top of dx2's x2
		Send(Rig, "SetGoState");
		Host.Frames(5);
		Assert.Equal(5 * 572f / 60, Z, 2);
		Assert.Equal("512", Txt(Pack + "/gameup/road0"));
		Host.Frames(20);
		Assert.Equal(1 - 0.005f * 25, Get<Image>(Bars + "/nitrobar/energy").fillAmount, 3);
		Assert.Equal(1 - 0.0025f * 27, Get<Image>(Bars + "/shieldbar/energy").fillAmount, 3);
		// each bar ends itself, whichever slot a later bar was given: the dx2 comes while the shield still shows
		Load(frames: 65);
		At("GameCanvas/loading").SetActive(false);
		void RunOut(string bar) { for (int f = 0; f < 600 && At(Bars + "/" + bar).activeSelf; f++) Host.Frame(); }
		Pick("Walley/sector0/nitrobox");
		Pick("Walley/sector1/shibox");
		RunOut("nitrobar");
		Pick("Walley/sector1/dx2box");
		RunOut("shieldbar");
		Assert.False(At(Bars + "/shieldbar").activeSelf);
		Assert.True(At(Bars + "/dx2bar").activeSelf);
		RunOut("dx2bar");
		Assert.False(At(Bars + "/dx2bar").activeSelf);
	}

	[Fact]
	public void TestKeysShowThePowerBarsAndKeysAAndDMoveTheCraftOppositeWays() {
		Load();
		foreach (string k in new[] { "1", "2", "3", "4", "5" }) Host.HoldKey(k);
		Host.Frame();
		foreach (string b in new[] { "shieldbar", "nitrobar", "gx2bar", "dx2bar" }) Assert.True(At(Bars + "/" + b).activeSelf);
		Assert.Equal(new Vector2(320, -240), ((RectTransform)At(Bars + "/nitrobar").transform).anchoredPosition);
		Assert.False(Get<Image>(Bars + "/plusbar/energy").enabled);
		// "a" passes -32 as a right swipe does: +x; "d" the other way
		Transform craft = At(Craft).transform;
		Host.HoldKey("a", 20);
		Host.Frames(20);
		float x = craft.localPosition.x;
		Assert.True(x > 20);
		Host.HoldKey("d");
		Host.Frames(20);
		Assert.True(craft.localPosition.x < x - 20);
	}

	[Fact]
	public void APowerTakenAgainWhileItsBarShowsRefillsItInItsSlot() {
		Load();
		for (int i = 0; i < 6; i++) {
			Host.HoldKey("1");
			Host.Frames(2);
		}
		Assert.Equal(new Vector2(242, -152), ((RectTransform)At(Bars + "/shieldbar").transform).anchoredPosition);
		Assert.InRange(Get<Image>(Bars + "/shieldbar/energy").fillAmount, 0.99f, 1f);
		Host.HoldKey("2");
		Host.Frame();
		Assert.Equal(new Vector2(320, -240), ((RectTransform)At(Bars + "/nitrobar").transform).anchoredPosition);
	}

	[Fact]
	public void TheCameraShakesOnAHitFollowsAJumpAndItsReturnAndShowsTheFps() {
		Load(frames: 202);
		Hit();
		Assert.Equal("vibra", Get<Animator>(Cam).state);
		// a swipe up on the stick jumps the craft; the camera eases up with it, to its 40 limit
		Transform cam = At(Cam).transform;
		for (int i = 0; i < 6; i++) { Host.Touch(TouchPhase.Moved, 200, 100, 0, 10); Host.Frame(); }
		Host.Frames(24);
		Assert.Equal(48f, At(Craft).transform.localPosition.y, 0);
		Assert.InRange(cam.localPosition.y, 40f, 42f);
		// the finger lifts: the craft comes back, and the camera drops by the same height, a little past its start as its limit cut the rise
		Host.Touch(TouchPhase.Ended, 200, 100);
		Host.Frames(120);
		Assert.InRange(At(Craft).transform.localPosition.y, 0f, 1f);
		Assert.InRange(cam.localPosition.y, -8f, 0f);
		Assert.Equal("60", Host.Label);
		var shown = new System.IO.StringWriter();
		System.IO.TextWriter stdout = System.Console.Out;
		System.Console.SetOut(shown);
		Program.Command(new[] { "show" });
		System.Console.SetOut(stdout);
		Assert.Contains("GUI label \"60\"", shown.ToString());
	}

	[Fact]
	public void AVircolTriggerTurnsTheRig60DegreesLeftAndItStopsThere() {
		Load();
		Hit("vircol");
		Host.Frames(40);
		Assert.Equal(-60f, Yaw(At(Rig).transform.eulerAngles.y), 0);
		float yaw = At(Rig).transform.eulerAngles.y;
		Host.Frames(30);
		Assert.Equal(yaw, At(Rig).transform.eulerAngles.y);
	}

	[Fact]
	public void APowerBarLastsLongerAtEachUpgradeLevel() {
		PlayerPrefs.SetInt("nitrotime", 0);
		PlayerPrefs.SetInt("xcointime", 1);
		PlayerPrefs.SetInt("xdistime", 2);
		Load();
		// keeps the rig parked
		At("GameCanvas/loading").SetActive(false);
		string[] bars = { "nitrobar", "gx2bar", "dx2bar" };
		foreach (string m in new[] { "SetNitroBar", "SetGx2Bar", "SetDx2Bar" }) Send(Bars, m);
		var lasted = new int[3];
		for (int f = 1; f <= 340; f++) {
			Host.Frame();
			for (int i = 0; i < 3; i++) if (lasted[i] == 0 && !At(Bars + "/" + bars[i]).activeSelf) lasted[i] = f;
		}
		Assert.Equal(new[] { 202, 287, 335 }, lasted);
	}

	[Fact]
	public void Crafts0To3CrashOnTheSecondHit4To7OnTheThirdAndAShieldIgnoresHits() {
		Load(craft: 3);
		Hit();
		Assert.Equal("world/power0", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Assert.Null(At("Detonator(Clone)"));
		// any object but a ring, a shot or a vircol costs a hit too
		Hit("Untagged");
		Assert.NotNull(At("Detonator(Clone)"));
		Assert.False(Get<SphereCollider>(Craft).enabled);
		Assert.False(At(Pack + "/gamedown/power").activeSelf);
		Load(craft: 4);
		Hit();
		Hit();
		Assert.Null(At("Detonator(Clone)"));
		Hit();
		Assert.NotNull(At("Detonator(Clone)"));
		Load(craft: 7);
		Send(Craft, "SetShibox");
		for (int i = 0; i < 3; i++) { Hit(); Hit("Untagged"); }
		Assert.Null(At("Detonator(Clone)"));
		Assert.Equal("world/power2", Get<Image>(Pack + "/gamedown/power").sprite.name);
		Send(Craft, "NotShibox");
		Hit();
		Assert.Equal("world/power1", Get<Image>(Pack + "/gamedown/power").sprite.name);
	}

	[Fact]
	public void MissionBandsSetTheStartSpeedAndCraftAndSpeedLevelTheDistanceRate() {
		foreach (var (mission, speed) in new[] { (2, 520f), (3, 540f), (11, 540f), (12, 600f) }) {
			Load(mission: mission);
			Send(Rig, "SetGoState");
			Host.Frames(5);
			Assert.Equal(5 * speed / 60, Z, 2);
		}
		// 64 + 2 x speed level + 2 x craft id a tick
		PlayerPrefs.SetInt("cp25", 3);
		Load(craft: 5, mission: 12);
		Send(Rig, "SetGoState");
		Host.Frames(5);
		Assert.Equal("80", Txt(Pack + "/gameup/road0"));
	}
}
