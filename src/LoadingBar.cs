/*
 * Fills a loading image by 0.005 per frame (200 frames), then hides parent, sends SetFirstState to
 * mover and SetDefaultCvs to manager. Setting state to 1 keeps this from running again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {
	public GameObject parent,mover,manager;
	
	public Image imge;
	int state ;
	float limit ;
	float speed;
	// Use this for initialization
	void Start () {
		imge.fillAmount = 0;
		state = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 0) {
			if (imge.fillAmount < 1f) {
				imge.fillAmount = imge.fillAmount + 0.005f;
			} else {
				state = 1;
				imge.fillAmount=1;
				SetResult();
			}
		
		}
		
	}
	void SetResult(){
		parent.gameObject.SetActive (false);
		mover.SendMessage ("SetFirstState");
		manager.SendMessage ("SetDefaultCvs");
	}
}
