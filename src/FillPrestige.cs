/*
 * Shows the stored prestige percentage "pregrate" as a fill bar. Start displays the saved value.
 * FillInBar adds points, saves them immediately and animates toward the new limit at 0.004 per
 * frame. When the bar fills or reaches its limit, PrestigeType resets at 100 or more and notifies
 * comppack.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillPrestige : MonoBehaviour {
	public RectTransform comppack;
	public Image imge;
	int state ;
	float limit ;
	float speed;
	int mypreg;
	// Use this for initialization
	void Start () {
		imge.fillAmount = 0;
		mypreg = PlayerPrefs.GetInt ("pregrate");
		SetInBar (mypreg);
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 1) {
			if (imge.fillAmount < limit) {
				imge.fillAmount = imge.fillAmount + speed;
				if (imge.fillAmount>=1) {
					state=2;
					PrestigeType();
				}
			} else {
				state = 2;
				PrestigeType();
			}
			
		}	
	}
	
	public void FillInBar(int lmt) {
		speed = 0.004f;
		state = 1;
		// The limit accumulates, so a second call before finishing extends the target: saved 80
		// plus 30 gives a limit of 1.1, and the bar stops on reaching full.
		limit+=lmt / 100f;

		mypreg += lmt;
		PlayerPrefs.SetInt ("pregrate", mypreg);
	}
	public void SetInBar(int lmt) {
		float fill = lmt / 100f;
		imge.fillAmount=fill;
		limit = fill;
	}

	void PrestigeType(){
		if (mypreg >= 100){
			mypreg = 0;
			imge.fillAmount = 0;
			PlayerPrefs.SetInt ("pregrate", 0);
			// A new prestige is announced only while the stored pregtype is below 9.
			if (PlayerPrefs.GetInt ("pregtype") < 9){
				comppack.SendMessage ("NewerPrestige");
			}
		}
		if (PlayerPrefs.GetInt("firstpreg")==0) {
			comppack.SendMessage ("FirsterPrestige");
		}

		// PrestigeFilled is sent every time, after any reset above.
		comppack.SendMessage ("PrestigeFilled");
	}

}
