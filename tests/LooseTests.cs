/*
 * Each test replaces the scene builder with a lambda on Host.LevelBuilder, loads a level so that
 * lambda runs, then drives frames, held keys or touches through Host and reads results back by
 * path with the GameTest helpers. Component fields are wired by hand inside the builder, so each
 * test supplies exactly the references the component under test reads. Most expected values are a
 * per-second rate divided by 60 frames, multiplied by the number of frames the rate applied.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs with no place in either scene: each test builds the few objects it needs.</summary>
public class LooseTests : GameTest {

	[Fact]
	public void GoldCounterCountsUpTo2400AndRemovesTheBurst() {
		// The builder receives the level number and runs during LoadLevel, so every object and
		// field below exists before the first frame.
		Host.LevelBuilder = level => {
			GameObject gold = Build.Ui("gold", null, typeof(CdrOfGoldCntr));
			GameObject burst = Build.Obj("burst");
			burst.SetActive(false);
			GameObject text = Build.Ui("text", null, typeof(Text), typeof(NumberCounter));
			CdrOfGoldCntr cdr = gold.GetComponent<CdrOfGoldCntr>();
			cdr.burst = burst.transform;
			cdr.goldtext = text.transform;
			NumberCounter counter = text.GetComponent<NumberCounter>();
			counter.burst = burst.transform;
			counter.show = text.GetComponent<Text>();
			// Only SetEndCanvas is handed the gold panel, so the counting and burst seen below
			// start from that end-canvas object.
			Build.Obj("end", null, typeof(SetEndCanvas)).GetComponent<SetEndCanvas>().goldcvs = (RectTransform)gold.transform;
		};
		Host.LoadLevel(5);
		Host.Frames(29);
		// Frame 29 still has the burst hidden; frame 30 shows it with the count already at 37.
		Assert.False(At("burst").activeSelf);
		Host.Frame();
		Assert.True(At("burst").activeSelf);
		Assert.Equal("37", Get<Text>("text").text);
		Host.Frames(70);
		// After 70 more frames the count has stopped at 2400, and the burst object is destroyed
		// rather than hidden, so At returns null.
		Assert.Equal("2400", Get<Text>("text").text);
		Assert.Null(At("burst"));
	}

	[Fact]
	public void MouseLookKeysWAndSPitchThePlaneAndReleaseStartsTheReturn() {
		Host.LevelBuilder = level => {
			GameObject rig = Build.Obj("rig");
			Build.Obj("look", rig.transform, typeof(MouseLook));
			Build.Obj("plane", rig.transform, typeof(PlaneContoller));
		};
		Host.LoadLevel(1);
		Transform plane = At("rig/plane").transform;
		// Three frames of "w" give two pitch steps of 128/60 degrees; a pitch below zero reads
		// back as 360 minus the angle.
		Host.HoldKey("w", 3);
		Host.Frames(3);
		Assert.Equal(360f - 2 * 128f / 60, plane.localEulerAngles.x, 2);
		// the return keeps pitching the same way until the stored pitch fades
		Host.Frames(40);
		// Fifteen more steps arrive after release, 17 in all, so the stored pitch keeps turning
		// the plane until it fades.
		Assert.Equal(360f - 17 * 128f / 60, plane.localEulerAngles.x, 2);
		// s only stores the pitch; its release starts the turn, which stops at the -60 limit
		Host.HoldKey("s", 10);
		Host.Frames(10);
		// Holding "s" for ten frames leaves the angle exactly where the "w" return left it.
		Assert.Equal(360f - 17 * 128f / 60, plane.localEulerAngles.x, 2);
		Host.Frames(40);
		// Eleven more steps reach 28 × 128/60 ≈ 59.73 degrees; one more would pass 60, so the turn
		// stops there.
		Assert.Equal(360f - 28 * 128f / 60, plane.localEulerAngles.x, 2);
		// a moving touch rolls through TurnCraft
		Host.Touch(TouchPhase.Moved, 640, 360, 10, 0);
		Host.Frame();
		// One moving touch frame rolls z by a single 128/60 step.
		Assert.Equal(360f - 128f / 60, plane.localEulerAngles.z, 2);
	}

	[Fact]
	public void EnemyCraftChasesItsTargetAndResetsWithin128() {
		Host.LevelBuilder = level => {
			GameObject target = Build.Obj("target");
			target.transform.position = new Vector3(0, 5, 1000);
			Build.Obj("enemy", null, typeof(EnemyCraft)).GetComponent<EnemyCraft>().follow = target.transform;
		};
		Host.LoadLevel(1);
		Host.Frames(204);
		// At 256 units a second, 204 frames reach z = 870.4, still 129.6 from the target at 1000;
		// the next frame brings it to 874.67, within 128, and the enemy is put back at the
		// target's x and y with z 0.
		Assert.Equal(204 * 256f / 60, At("enemy").transform.position.z, 1);
		Host.Frame();
		Assert.Equal(new Vector3(0, 5, 0), At("enemy").transform.position);
	}

	/// <summary>
	/// Counts OnMouseDown calls so each test object shows how many it received.
	/// </summary>
	public class MouseDowns : MonoBehaviour {
		public int count;
		void OnMouseDown() { count++; }
	}

	[Fact]
	public void TouchToMouseSendsOnMouseDownToTheObjectUnderEachTouchThatBegins() {
		Host.LevelBuilder = level => {
			GameObject cam = Build.Obj("camera", null, typeof(Camera), typeof(TouchToMouse));
			cam.tag = "MainCamera";
			Build.Obj("a", null, typeof(SphereCollider), typeof(MouseDowns)).transform.position = new Vector3(0, 0, 10);
			// b lies under the screen point (320, 360)
			float x = -3200 * (float)System.Math.Tan(System.Math.PI / 6) / 360;
			Build.Obj("b", null, typeof(SphereCollider), typeof(MouseDowns)).transform.position = new Vector3(x, 0, 10);
		};
		Host.LoadLevel(1);
		// two fingers begin together, the first one on b
		Host.MousePosition = new Vector3(320, 360, 0);
		// Both fingers begin on the same frame; each one is raycast at its own point, so a and b
		// each get one call.
		Host.Touch(TouchPhase.Began, 320, 360);
		Host.Touch(TouchPhase.Began, 640, 360);
		Host.Frame();
		Assert.Equal(1, Get<MouseDowns>("a").count);
		Assert.Equal(1, Get<MouseDowns>("b").count);
		// a moving finger or one on nothing sends nothing
		Host.Touch(TouchPhase.Moved, 640, 360, 5, 0);
		// A moving finger sends nothing, and a new touch at (0, 0) hits no collider.
		Host.Touch(TouchPhase.Began, 0, 0);
		Host.Frame();
		Assert.Equal(1, Get<MouseDowns>("a").count);
		Assert.Equal(1, Get<MouseDowns>("b").count);
	}

	[Fact]
	public void AntiRollBarSharesTheCompressionAndAirDragOpposesVelocity() {
		Host.LevelBuilder = level => {
			GameObject car = Build.Obj("car", null, typeof(AntiRollBar), typeof(Rigidbody), typeof(AerodynamicResistance));
			car.GetComponent<AntiRollBar>().wheel1 = Build.Obj("left", car.transform, typeof(Wheel)).GetComponent<Wheel>();
			car.GetComponent<AntiRollBar>().wheel2 = Build.Obj("right", car.transform, typeof(Wheel)).GetComponent<Wheel>();
			car.GetComponent<Rigidbody>().useGravity = false;
			car.GetComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
		};
		Host.LoadLevel(1);
		Get<Wheel>("car/left").compression = 0.3f;
		Get<Wheel>("car/right").compression = 0.1f;
		Host.Frame();
		// Compressions 0.3 and 0.1 differ by 0.2, which becomes +2000 on the left wheel and −2000
		// on the right.
		Assert.Equal(2000f, Get<Wheel>("car/left").suspensionForceInput, 2);
		Assert.Equal(-2000f, Get<Wheel>("car/right").suspensionForceInput, 2);
		// Drag takes 0.4 off the x velocity of 2 in one frame, opposite to the motion.
		Assert.Equal(2f - 24f / 60, Get<Rigidbody>("car").velocity.x, 4);
	}

	[Fact]
	public void SetArrowMovesTheArrowAndSetPlusButtonPrintsOnClick() {
		Host.LevelBuilder = level => {
			GameObject canvas = Build.Ui("canvas");
			GameObject holder = Build.Ui("holder", canvas.transform, typeof(SetArrow), typeof(SetPlusButton));
			holder.GetComponent<SetArrow>().larrow = (RectTransform)Build.Ui("arrow", canvas.transform).transform;
		};
		Host.LoadLevel(1);
		// Loc0 moves the arrow under holder and Loc1 moves it back under canvas; the two path
		// lookups prove each reparenting.
		Send("canvas/holder", "SetLeftArrowLoc0");
		Assert.NotNull(At("canvas/holder/arrow"));
		Send("canvas/holder", "SetLeftArrowLoc1");
		Assert.NotNull(At("canvas/arrow"));
		Send("canvas/holder", "OnClick");
		// The log line keeps the spelling used by SetPlusButton.
		Assert.Contains("ShiledClicked", Host.Lines);
	}
}
