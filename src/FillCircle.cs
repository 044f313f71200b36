/*
 * Runs a countdown ring that drains the image from full by 0.0032 per frame (about 313 frames)
 * while two texts step from 5 down to 1 at fixed fill levels. At empty it sends Filled to pack and
 * GetSkip to manager, then hides the first number. FullInStop pauses the countdown and asks
 * manager for a video only while the stored "watchcnt" is below 1. NewState restarts from 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillCircle : MonoBehaviour {
	public Transform manager;
	public RectTransform pack;
	public Text[] nums;
	public Image imge;
	int state;
	float speed;

	int numstate;
	// Use this for initialization
	void Start () {
		FirstState ();
		FillInStart ();
	}

	public void FirstState(){
		imge.fillAmount=1;
		nums [0].gameObject.SetActive (true);
		nums [0].text="5";
		nums [1].text="5";
		numstate=5;
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 1) {
			imge.fillAmount = imge.fillAmount- speed;
			if (imge.fillAmount <= 0) {
				pack.SendMessage("Filled");
				manager.SendMessage("GetSkip");
				state = 2;
				nums[0].gameObject.SetActive(false);
			}

			// The else-if chain allows at most one number change per frame, and each step needs
			// the previous one, so numbers cannot be skipped.
			if (numstate==5 && imge.fillAmount<=0.9f) {
				nums[0].text="4";
				nums[1].text="4";
				numstate=4;
			}else if (numstate==4 && imge.fillAmount<=0.65f) {
				nums[0].text="3";
				nums[1].text="3";
				numstate=3;
			}else if (numstate==3 && imge.fillAmount<=0.4f) {
				nums[0].text="2";
				nums[1].text="2";
				numstate=2;
			}else if (numstate==2 && imge.fillAmount<=0.15f) {
				nums[0].text="1";
				nums[1].text="1";
				numstate=1;
			}


		}
		
	}

	public void FillInStart() {
		speed = 0.0032f;
		state = 1;

	}
	public void FullInStop() {
		int watchcnt = PlayerPrefs.GetInt ("watchcnt");
		// GameCvsManager resets watchcnt to 0 in Awake, so one video is offered per scene load.
		// After that, this call does nothing and the countdown continues.
		if (watchcnt<1) {
			watchcnt++;
			PlayerPrefs.SetInt("watchcnt",watchcnt);
			state = 0;
			manager.SendMessage("ShowVideo");
		}
	}

	public void NewState(){
		FirstState ();
		FillInStart ();
	}
}
