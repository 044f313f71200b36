/*
 * Fills an Image from empty to full once triggered: FillInBar adds 0.02 per frame (about 50
 * frames), FullInBar adds 1 and fills in one frame, and state 2 marks completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillAmount : MonoBehaviour {
	public Image imge;
	int state ;
	float limit ;
	float speed;
	// Use this for initialization
	void Start () {
		imge.fillAmount = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 1) {
			if (imge.fillAmount < limit) {
				imge.fillAmount = imge.fillAmount + speed;
			} else {
				state = 2;
			}

		}

	}

	public void FillInBar() {
		speed = 0.02f;
		state = 1;
		limit = 1f;
	}
	public void FullInBar() {
		speed = 1f;
		state = 1;
		limit = 1f;
	}



}
