/*
 * Moves this object's local position toward a pending horizontal or vertical offset, easing a
 * fraction of the remaining distance each frame, and eases it back toward zero after a move.
 * HorizontalMoves and VerticalMoves turn an input coordinate into a clamped target distance and
 * set touchid, which picks the axis Update animates; the "a" and "d" keys feed HorizontalMoves
 * with -32 and 32. VerPosReturn and HorPosReturn record the current offset on one axis so Update
 * can pull that axis back to the center. Rotation and camera height are signalled with SendMessage
 * to components on this object and to the main camera.
 */
using UnityEngine;

public class CraftMoves : MonoBehaviour {
	/// <summary>
	/// Axis selector read by Update: 1 animates horizontal, 2 animates vertical, and -1 (set when
	/// the first touch ends) animates neither.
	/// </summary>
	private int touchid=0;
	private float speed;
	private float reverx;
	private float reverid;
	private float rehorx;
	private float rehorid;

	// Update is called once per frame
	void Update () {
		//movement via keyboard
		if (Input.GetKey ("a")) {
			HorizontalMoves(-32);
		} else if (Input.GetKeyDown ("d")) {
			HorizontalMoves(32);
		}
		//movement
		if (Input.touchCount>0) {
			Touch coms = Input.GetTouch (0);
			if (coms.phase == TouchPhase.Began) {
			}
			Touch down = Input.GetTouch (0);
			if (down.phase == TouchPhase.Ended|| Input.GetTouch (0).phase == TouchPhase.Canceled) {
				// Ending or cancelling the first touch stops both axis animations and starts the
				// vertical offset returning to zero.
				touchid=-1;
				VerPosReturn();
			}
		}

		// for swipe moves
		if (touchid==1 && Mathf.Abs(hordistance)>2) {
			// Each frame covers 1/32 of what remains, so motion decays geometrically: from 96 the
			// first step is 3, leaving 93. It continues while more than 2 remains.
			float step=hordistance/32f;
			hordistance-=step;
			speed=hordistance;

			if (hordistance>0) {
				// Position changes only inside ±64 on x, but the remaining distance still decays,
				// so a move that hits the edge simply runs out.
				if (transform.localPosition.x<64) {
					transform.localPosition += new Vector3 (step, 0, 0);
				}
				//rotation
				if (touchid==1) {
					SendMessage("SetRotateId",1);
				}

			} else {
				if (transform.localPosition.x>-64) {
					transform.localPosition += new Vector3 (step, 0, 0);
				}
				//rotation
				if (touchid==1) {
					SendMessage("SetRotateId",-1);
				}
			}
			if (Mathf.Abs(hordistance)<2) {
				hordistance=0;
			}
		}
		// for jump
		if (touchid==2 && Mathf.Abs(verdistance)>4) {
			// Vertical easing uses the same 1/32 decay with a stop threshold of 4 and limits of
			// ±48 on y.
			float step=verdistance/32;
			verdistance-=step;

			if (verdistance>0) {
				if (transform.localPosition.y<48) {
					transform.localPosition += new Vector3 (0, step, 0);
				}
			} else {
				if (transform.localPosition.y>-48) {
					transform.localPosition += new Vector3 (0, step, 0);
				}
			}

			if (Mathf.Abs(verdistance)<4) {
				verdistance=0;
			}
		}
		// for position return
		if (reverid==1 && Mathf.Abs(reverx)>1) {
			// The return covers 1/16 of the recorded offset per frame, subtracting it from
			// position, and clears reverid once y is within 1 of zero.
			float step=reverx/16;
			reverx-=step;
			if (Mathf.Abs(transform.localPosition.y)>1) {
				transform.localPosition-=new Vector3 (0, step, 0);

			} else {
				reverid=0;
			}
		}
		if (rehorid==1 && Mathf.Abs(rehorx)>1) {
			float step=rehorx/16;
			rehorx-=step;
			if (Mathf.Abs(transform.localPosition.x)>1) {
				transform.localPosition-=new Vector3 (step, 0, 0);
				
			} else {
				rehorid=0;
			}
		}




	}
	private float crxpos;
	private float crypos;
	private float hordistance;
	private float verdistance;
	private float lastdisx;
	private float lastdisy;
	/// <summary>
	/// A new target is taken only when the input differs from the last accepted one by more than 6.
	/// The difference is scaled by 4 and clamped in magnitude to 48..96. Example: crxpos 0, distax
	/// -32 gives 128, clamped to +96, so x increases.
	/// </summary>
	public void HorizontalMoves(float distax){
		if (Mathf.Abs (crxpos-distax)>6) {
			hordistance=(crxpos-distax)*4;
			if (Mathf.Abs(hordistance)>96) {
				if (hordistance>0) {
					hordistance=96;
				}else {
					hordistance=-96;
				}
			}else if (Mathf.Abs(hordistance)<48) {
				if (hordistance>0) {
					hordistance=48;
				}else {
					hordistance=-48;
				}
			}

			crxpos=distax;
			lastdisx=hordistance;
			touchid=1;
			// Starting a horizontal move also sends the vertical offset back to center.
			VerPosReturn();
		} else if (Mathf.Abs(distax)>Screen.width/24) {
			hordistance=lastdisx;
			touchid=1;
		}
	}
	//jump is vertical
	public void VerticalMoves(float distay){
		// Same scheme as HorizontalMoves with a threshold of 32 and scale of 10: crypos 0, distay
		// 40 gives -400, clamped to -96.
		if (Mathf.Abs (crypos-distay)>32) {
			verdistance=(crypos-distay)*10;
			if (Mathf.Abs(verdistance)>96) {
				if (verdistance>0) {
					verdistance=96;
				}else {
					verdistance=-96;
				}
			}else if (Mathf.Abs(verdistance)<48) {
				if (verdistance>0) {
					verdistance=48;
				}else {
					verdistance=-48;
				}
			}
			
			crypos=distay;
			lastdisy=verdistance;
			// The camera receives the new vertical distance, rotation is reset, and the horizontal
			// offset starts returning to center.
			Camera.main.SendMessage("SetVerHeight",verdistance);
			touchid=2;
			SendMessage("SetReRotate");
			HorPosReturn();
		} else if (Mathf.Abs(distay)>Screen.width/24) {
			verdistance=lastdisy;
			touchid=2;
		}
	}

	void VerPosReturn(){
		if (Mathf.Abs(transform.localPosition.y)>1) {
			// The camera receives the negated offset, and crypos resets so the next vertical input
			// is measured from 0.
			reverx=transform.localPosition.y;
			reverid=1;
			Camera.main.SendMessage("SetVerHeight",-reverx);
			crypos=0;
		} 
	}
	void HorPosReturn(){
		if (Mathf.Abs(transform.localPosition.x)>1) {
			rehorx=transform.localPosition.x;
			rehorid=1;
			crxpos=0;
		} 
	}

	/// <summary>
	/// The HalfRotate direction comes from the sign of the last accepted horizontal input (0 counts
	/// as -1); then x returns to center.
	/// </summary>
	public void PressedHalf(){
		if (crxpos>0) {
			SendMessage("HalfRotate",1);
		}else {
			SendMessage("HalfRotate",-1);

		}

		HorPosReturn();
	}

}
