/*
 * Turns touches into a virtual stick and two right-edge buttons, half and fire, and forwards them
 * to the plane by SendMessage. playstate is -1 when idle or paused, 0 during the countdown and 1
 * in play. A drag in the lower-left quarter locks onto whichever axis dominates first, moves the
 * joy graphic near its rest point and sends offsets, and a released axis eases back. preId1 and
 * preId2 record what each finger holds. tutostate limits which inputs work during the tutorial and
 * reports progress to tutoman with "TutoFeed". plane is set only by SetAirCraft, which must run
 * before play input arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoyMover : MonoBehaviour {

	public RectTransform tutoman;
	public RectTransform tutook;

	private Transform craft;
	private Transform plane;

	public RectTransform joy;
	public Text countdown;

	/// <summary>
	/// counternum is the next number to display; downtimer counts frames until the next tick.
	/// </summary>
	private int counternum = 0;
	private int downtimer = 0;

	/// <summary>
	/// first is the stick's rest position, captured in Start; current is where the dragged stick is
	/// drawn.
	/// </summary>
	private Vector2 first;
	private Vector2 current;

	private Image joymover;

	private float disx;

	/// <summary>
	/// For each axis, 0 means free to lock, 1 means locked and driving, and -1 means returning to
	/// rest. Locking one axis sets the other to -1.
	/// </summary>
	private int xstate = 0;
	private int ystate;

	private int playstate;

	private int xdir = 0;
	private float xspe = 0f;
	private int ydir = 0;
	private float yspe = 0f;
	/// <summary>
	/// Record which finger (1 or 2) holds half or fire, and 0 when none does; only "greater than 0"
	/// is tested.
	/// </summary>
	private int halfId = 0;
	private int fireId = 0;

	private int dotuto = 0;
	/// <summary>
	/// At 0 or above the game plays freely. -2 is a stick lesson guided by tudirect, -3 the half
	/// lesson and -4 the fire lesson.
	/// </summary>
	private int tutostate;
	private int preId1 = 0;
	private int preId2 = 0;
	/// <summary>
	/// 3 and -3 are horizontal lessons, 4 and -4 vertical ones.
	/// </summary>
	private int tudirect = 0;

	void Start() {

		first = joy.anchoredPosition;
		current = first;

		playstate = -1;
	}

	/// <summary>
	/// Awake runs before Start, so the tutorial objects are shown or destroyed before the first
	/// frame. A missing "dotuto" key reads as 0.
	/// </summary>
	void Awake() {

		dotuto = PlayerPrefs.GetInt("dotuto");
		SetTutoManager();
	}


	void Update() {

		if (playstate == 0) {

			--downtimer;
			// Ticks the countdown every 32 frames.
			if (downtimer <= 0) {
				SetCountdown();
			}
		}
		if (playstate == 1) {

			if (Input.touchCount == 1) {
			
				if (Input.GetTouch(0).phase == TouchPhase.Began) {

					// Half button zone: the rightmost eighth of the width, between a quarter and
					// half the height. On 1280x720 that is x over 1120 and y between 180 and 360.
					if (Input.GetTouch(0).position.x > Screen.width - Screen.width / 8 && Input.GetTouch(0).position.x < Screen.width && Input.GetTouch(0).position.y > Screen.height / 4 && Input.GetTouch(0).position.y < Screen.height / 2) {
					
						if (tutostate >= 0 || tutostate == -3) {
							plane.SendMessage("PressedHalf");
							halfId = 1;
							preId1 = 1;
							// Holding half sends the horizontal axis back to rest.
							xstate = -1;
						
							if (tutostate == -3) {
								tutoman.SendMessage("TutoFeed", 5);
								// In the half lesson, pressing half moves on to stick mode (-2)
								// and recentres both axes.
								tutostate = -2;
								xstate = ystate = -1;
							}
						}
						
					} else if (Input.GetTouch(0).position.x > Screen.width - Screen.width / 8 && Input.GetTouch(0).position.x < Screen.width && Input.GetTouch(0).position.y > 0 && Input.GetTouch(0).position.y < Screen.height / 4) { // Fire

						if (tutostate >= 0 || tutostate == -4) {
							plane.SendMessage("PressedFire");
							fireId = 1;
							preId1 = 2;

							if (tutostate == -4) {
								tutoman.SendMessage("TutoFeed", 6);
							}
						}

					}
				}

				// Only a finger that holds no button drives the stick.
				if (preId1 == 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
	
					float x  = Input.GetTouch(0).deltaPosition.x * 4f;
					float y = Input.GetTouch(0).deltaPosition.y * 4f;
					xspe = x;
					yspe = y;
					// An axis locks only when its delta beats the other by more than 2 and the
					// finger is in the lower-left quarter. With x=12 and y=4, 12 > 6, so x locks.
					if (xstate == 0 && Mathf.Abs(x) > Mathf.Abs(y) + 2) {
						if (Input.GetTouch(0).position.x < Screen.width / 2 && Input.GetTouch(0).position.y < Screen.height / 2) {
							xstate = 1;
							ystate = -1;
						}
					}
					if (xstate == 1 && Mathf.Abs(x) > 2) {
						xdir = 1;
						if (x < 0) {
							xdir = -1;
						}
						// Movement away from rest continues only while the stick is less than
						// Screen.width/20 from first (64 on a 1280-wide screen), so one step can
						// overshoot slightly. Movement back toward rest is always allowed.
						if (x > 0 && current.x - first.x < Screen.width / 20 || x < 0 && first.x - current.x < Screen.width / 20) {
							current.x = current.x + x;
						}
					}
					if (ystate == 0 && Mathf.Abs(y) > Mathf.Abs(x) + 2) {
						if (Input.GetTouch(0).position.x < Screen.width / 2 && Input.GetTouch(0).position.y < Screen.height / 2) {
							ystate = 1;
							xstate = -1;
						}
					}
					if (ystate == 1 && Mathf.Abs(y) > 2) {
						ydir = 1;
						if (y < 0) {
							ydir = -1;
						}
						// The vertical limit also uses the screen width.
						if (y > 0 && current.y - first.y < Screen.width / 20 || y < 0 && first.y - current.y < Screen.width / 20) {
							current.y = current.y + y;
						}
					}

				}

				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
					if (preId1 == 1) {
						if (halfId > 0) {
							plane.SendMessage("HalfReRotate");
							halfId = 0;
						}
					} else if (preId1 == 2) {
						if (fireId > 0) {
							plane.SendMessage("NoFire");
							fireId = 0;
						}
					} else {
						// Releasing a stick finger recentres both axes, so each must come back to 0
						// before it can lock again.
						xstate = -1;
						ystate = -1;
					}
					preId1 = 0;
				}
			}

			// With two fingers, finger 1 is handled like finger 0, and finger 0 can still steer
			// while finger 1 holds a button.
			if (Input.touchCount == 2) {
				
				if (Input.GetTouch(1).phase == TouchPhase.Began) {

					if (Input.GetTouch(1).position.x > Screen.width - Screen.width / 8 && Input.GetTouch(1).position.x < Screen.width && Input.GetTouch(1).position.y > Screen.height / 4 && Input.GetTouch(1).position.y < Screen.height / 2) {
					
						if (tutostate >= 0 || tutostate == -3) {
							plane.SendMessage("PressedHalf");
							halfId = 2;
							preId2 = 1;
							xstate = -1;
						
							if (tutostate == -3) {
								tutoman.SendMessage("TutoFeed", 5);
								tutostate = -2;
								xstate = ystate = -1;
							}
						}
						
					} else if (Input.GetTouch(1).position.x > Screen.width - Screen.width / 8 && Input.GetTouch(1).position.x < Screen.width && Input.GetTouch(1).position.y > 0 && Input.GetTouch(1).position.y < Screen.height / 4) { // Fire

						if (tutostate >= 0 || tutostate == -4) {
							plane.SendMessage("PressedFire");
							fireId = 2;
							preId2 = 2;

							if (tutostate == -4) {
								tutoman.SendMessage("TutoFeed", 6);
							}
						}

					}

				}

				if (preId2 == 0 && Input.GetTouch(1).phase == TouchPhase.Moved) {
					
					float x  = Input.GetTouch(1).deltaPosition.x * 4f;
					float y = Input.GetTouch(1).deltaPosition.y * 4f;
					xspe = x;
					yspe = y;
					if (xstate == 0 && Mathf.Abs(x) > Mathf.Abs(y) + 2) {
						if (Input.GetTouch(1).position.x < Screen.width / 2 && Input.GetTouch(1).position.y < Screen.height / 2) {
							xstate = 1;
							ystate = -1;
						}
					}
					if (xstate == 1 && Mathf.Abs(x) > 2) {
						xdir = 1;
						if (x < 0) {
							xdir = -1;
						}
						if (x > 0 && current.x - first.x < Screen.width / 20 || x < 0 && first.x - current.x < Screen.width / 20) {
							current.x = current.x + x;
						}
					}
					if (ystate == 0 && Mathf.Abs(y) > Mathf.Abs(x) + 2) {
						if (Input.GetTouch(1).position.x < Screen.width / 2 && Input.GetTouch(1).position.y < Screen.height / 2) {
							ystate = 1;
							xstate = -1;
						}
					}
					if (ystate == 1 && Mathf.Abs(y) > 2) {
						ydir = 1;
						if (y < 0) {
							ydir = -1;
						}
						if (y > 0 && current.y - first.y < Screen.width / 20 || y < 0 && first.y - current.y < Screen.width / 20) {
							current.y = current.y + y;
						}
					}
					
				} else if (preId2 != 0 && preId1 == 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
					
					float x  = Input.GetTouch(0).deltaPosition.x * 4f;
					float y = Input.GetTouch(0).deltaPosition.y * 4f;
					xspe = x;
					yspe = y;
					if (xstate == 0 && Mathf.Abs(x) > Mathf.Abs(y) + 2) {
						if (Input.GetTouch(0).position.x < Screen.width / 2 && Input.GetTouch(0).position.y < Screen.height / 2) {
							xstate = 1;
							ystate = -1;
						}
					}
					if (xstate == 1 && Mathf.Abs(x) > 2) {
						xdir = 1;
						if (x < 0) {
							xdir = -1;
						}
						if (x > 0 && current.x - first.x < Screen.width / 20 || x < 0 && first.x - current.x < Screen.width / 20) {
							current.x = current.x + x;
						}
					}
					if (ystate == 0 && Mathf.Abs(y) > Mathf.Abs(x) + 2) {
						if (Input.GetTouch(0).position.x < Screen.width / 2 && Input.GetTouch(0).position.y < Screen.height / 2) {
							ystate = 1;
							xstate = -1;
						}
					}
					if (ystate == 1 && Mathf.Abs(y) > 2) {
						ydir = 1;
						if (y < 0) {
							ydir = -1;
						}
						if (y > 0 && current.y - first.y < Screen.width / 20 || y < 0 && first.y - current.y < Screen.width / 20) {
							current.y = current.y + y;
						}
					}
					
				}
				
				if (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled) {

					if (preId2 == 1) {
						if (halfId > 0) {
							plane.SendMessage("HalfReRotate");
							halfId = 0;
						}
					} else if (preId2 == 2) {
						if (fireId > 0) {
							plane.SendMessage("NoFire");
							fireId = 0;
						}
					} else {
						xstate = -1;
						ystate = -1;
					}
					preId2 = 0;
				}

				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
					if (preId1 == 1) {
						if (halfId > 0) {
							plane.SendMessage("HalfReRotate");
							halfId = 0;
						}
					} else if (preId1 == 2) {
						if (fireId > 0) {
							plane.SendMessage("NoFire");
							fireId = 0;
						}
					} else {
						xstate = -1;
						ystate = -1;
					}
					// Once finger 0 lifts, finger 1 becomes index 0 on later frames, so its role
					// moves into preId1.
					preId1 = preId2;
					preId2 = 0;
				}
			}


			// The stick has an effect only in free play or in a stick lesson.
			if (tutostate >= 0 || tutostate == -2) {
				if (ystate == 1) {
					joy.anchoredPosition = current;
					
					// newy is positive when the stick is dragged down. It reaches the plane only
					// past 16 and while half is not held.
					float newy = first.y - current.y;
					if (Mathf.Abs(newy) > 16 && halfId < 1) {
						plane.SendMessage("VerticalMoves", newy);
					}
					if (tutostate == -2) {
						if (tudirect == 4 && newy > 16) {
							tutoman.SendMessage("TutoFeed", 3);
						} else if (tudirect == -4 && newy < -16) {
							tutoman.SendMessage("TutoFeed", 4);
						}
					}
				} else if (ystate == -1) { //back to first position
					if (Mathf.Abs(current.y - first.y) > 1) {
						// Each frame closes a quarter of the remaining gap, so a gap of 40 leaves
						// 30, then 22.5. Within 1 unit the axis unlocks without snapping exactly
						// to first.
						float newy = (first.y - current.y) / 4;
						joy.anchoredPosition = joy.anchoredPosition + new Vector2(0f, newy);
						current = joy.anchoredPosition;
					} else {
						ystate = 0;
					}
				}
				
				
				if (xstate == 1) {
					
					joy.anchoredPosition = current;
					
					float newx = first.x - current.x;
					// The horizontal threshold is 1, against 16 for vertical. The lesson needs
					// more than 4, and "toleft" needs the stick left of first.
					if (Mathf.Abs(newx) > 1 && halfId < 1) {
						plane.SendMessage("HorizontalMoves", newx);
					}

					if (tutostate == -2) {
						if (tudirect == 3 && newx > 4) {
							tutoman.SendMessage("TutoFeed", 2);
						} else if (tudirect == -3 && newx < -4) {
							tutoman.SendMessage("TutoFeed", 1);
						}
					}
				} else if (xstate == -1) { //back to first position
					if (Mathf.Abs(current.x - first.x) > 1) {
						float newx = (first.x - current.x) / 4;
						joy.anchoredPosition = joy.anchoredPosition + new Vector2(newx, 0f);
						current = joy.anchoredPosition;
					} else {
						xstate = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Both finger values release any held half and fire, whichever finger held them; other values
	/// do nothing.
	/// </summary>
	private void SetCanceledFinger(int fid) {
		
		switch (fid) {
		case 0:
			if (halfId > 0) {
				plane.SendMessage("HalfReRotate");
				halfId = 0;
			}
			if (fireId > 0) {
				plane.SendMessage("NoFire");
				fireId = 0;
			}
			break;
		case 1:
			if (halfId > 0) {
				plane.SendMessage("HalfReRotate");
				halfId = 0;
			}
			if (fireId > 0) {
				plane.SendMessage("NoFire");
				fireId = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Shows counternum, then counts down. After SetGoon the player sees 3, 2, 1 at 32-frame steps.
	/// On the call that writes "0", the count drops below zero, so the text is hidden at once and
	/// play starts.
	/// </summary>
	private void SetCountdown() {
		
		countdown.text = string.Empty + counternum;
		
		counternum--;
		downtimer = 32;
		if (counternum < 0) {
			countdown.gameObject.SetActive(false);
			playstate = 1;
			Camera.main.transform.parent.SendMessage("SetGoState");

		}
	}

	/// <summary>
	/// Starts play with no countdown; "SetGoState" is sent only once the tutorial has been done.
	/// </summary>
	public void SetFirstState() {
		playstate = 1;
		if (dotuto != 0) {
			Camera.main.transform.parent.SendMessage("SetGoState");
		}
	}

	public void SetAirCraft() {
		// plane is the "craft" child of "plane" under the camera's parent, and craft is a "craft"
		// child of that.
		plane = Camera.main.transform.parent.transform.Find("plane").transform.Find("craft").transform;
		craft = plane.transform.Find("craft").transform;
	}

	public void SetPaused() {
		playstate = -1;
	}

	public void SetGoon() {
		// A finger lifted while the game stood still was never seen to end: what it held is
		// released, and every finger starts afresh.
		SetCanceledFinger(0);
		preId1 = preId2 = 0;
		countdown.gameObject.SetActive(true);
		counternum = 3;
		SetCountdown();
		playstate = 0;
	}

	public void SendFused() {
		plane.SendMessage("SendFusion");
	}

	/// <summary>
	/// Recentres the stick and frees both axes before choosing a lesson; an unknown name leaves
	/// tutostate as it was.
	/// </summary>
	public void TutoSet(string type) {
		xstate = ystate = 0;
		joy.anchoredPosition = first;
		current = joy.anchoredPosition;

		if (type.Equals("toleft") || type.Equals("toright") || type.Equals("todown") || type.Equals("toup")) {
			tutostate = -2;
			if (type.Equals("toleft")) {
				tudirect = 3;
			} else if (type.Equals("toright")) {
				tudirect = -3;
			} else if (type.Equals("todown")) {
				tudirect = 4;
			} else if (type.Equals("toup")) {
				tudirect = -4;
			}
		} else if (type.Equals("tohalf")) {
			tutostate = -3;
		} else if (type.Equals("tohit")) {
			tutostate = -4;
		}
	}

	/// <summary>
	/// Ends the tutorial in this component, stops firing and restarts the countdown. The axes are
	/// set to -1 after SetGoon, so the stick eases home.
	/// </summary>
	public void Tutook() {
		dotuto = 1;
		tutostate = 0;
		plane.SendMessage("NoFire");
		SetGoon();
		ystate = xstate = -1;
	}

	/// <summary>
	/// When the tutorial is done its objects are destroyed. Otherwise tutoman is shown, with no
	/// null check.
	/// </summary>
	private void SetTutoManager() {
		if (dotuto == 0) {
			tutoman.gameObject.SetActive(true);
		} else {
			if (tutoman != null) {
				Destroy(tutoman.gameObject);
			}
			if (tutook != null) {
				Destroy(tutook.gameObject);
			}
		}
	}

}
