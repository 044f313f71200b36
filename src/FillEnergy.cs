/*
 * Drains a power-up bar from full to empty after SetDefaults, then reports the stored type to
 * parent through SetBarResult. Start picks the drain speed from the tag: nitro, gx2 and dx2 use a
 * stored upgrade level, shield uses 0.0025 and any other tag uses 0.005.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillEnergy : MonoBehaviour {
	public RectTransform parent;
	public Image imge;
	int state ;
	float limit ;
	float speed;
	int type;
	// Use this for initialization
	void Start () {
		speed = 0.005f;
		int level=0;
		if (tag.Equals ("nitro")) {
			level=PlayerPrefs.GetInt ("nitrotime");
			SetSpeeder (level);
		}else if (tag.Equals ("gx2")) {
			level=PlayerPrefs.GetInt ("xcointime");
			SetSpeeder (level);
		}else if (tag.Equals ("dx2")) {
			level=PlayerPrefs.GetInt ("xdistime");
			SetSpeeder (level);
		}else if (tag.Equals ("shield")) {
			speed=0.0025f;
		}
	}

	void SetSpeeder(int level){
		// Higher levels drain more slowly, so the bar lasts longer: level 1 takes about 286
		// frames, level 4 takes 500, and 0 or unknown takes 200.
		switch (level) {
		case 1:
			speed= 0.0035f;
			break;
		case 2:
			speed= 0.003f;
			break;
		case 3:
			speed= 0.0025f;
			break;
		case 4:
			speed= 0.002f;
			break;
		default:
			speed= 0.005f;
			break;
		}
		
	}

	
	// Update is called once per frame
	void Update () {
		if (state == 3) {
			if (imge.fillAmount > limit) {
				imge.fillAmount = imge.fillAmount -	speed;
			} else {
				state = 4;
				// The last subtraction can overshoot below zero, so the fill is snapped to the
				// limit before reporting.
				imge.fillAmount=limit;
				SetResult();
			}
		}
		
	}
	public void SetDefaults(int typ) {
		type = typ;
		imge.fillAmount = 1;
		state = 3;
		limit = 0f;
		
	}
	void SetResult(){
		parent.SendMessage ("SetBarResult",type);
	}
}
