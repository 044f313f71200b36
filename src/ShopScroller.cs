using UnityEngine;

/// <summary>
/// Scrolls the shop canvas vertically by touch with eased motion and spring-back past its limits.
/// </summary>
public class ShopScroller : MonoBehaviour {

	public RectTransform canvas;
	public RectTransform mymny;
	Vector2 current=new Vector2(0,0);
	float vers;
	int statetype;

	int scrollstate;

	float rate;

	void Start () {
		scrollstate=1;
	}

	void Awake(){
		mymny.SendMessage("SetUi");
	}

	void Update () {
		if (Input.touchCount>0){
			Touch kid00=Input.GetTouch(0);
			if (kid00.phase==TouchPhase.Began){
				statetype=1;
				// Drag eases at rate 8; after release rate 16 slows the settle.
				rate=8;
			}
			Touch kid0=Input.GetTouch(0);
			if (kid0.phase==TouchPhase.Moved){
				// vers stores pending travel, tripled from the finger movement.
				vers=vers+Input.GetTouch(0).deltaPosition.y*3;
			}
			Touch kid=Input.GetTouch(0);
			if ((kid.phase==TouchPhase.Ended)||Input.GetTouch(0).phase==TouchPhase.Canceled){
				rate=16;
				statetype=-1;
			}
		}

		if (statetype==-1){
			// After release, positions above 600 or below 64 are pulled back toward that range.
			if (canvas.anchoredPosition.y>600) vers=-(canvas.anchoredPosition.y-600);
			if (canvas.anchoredPosition.y<64) vers=-(canvas.anchoredPosition.y-64);
		}

		// Each frame moves 1/rate of pending travel until 8 units or less remain; hard limits at
		// -512 and 960 stop further movement.
		if (Mathf.Abs(vers)>8){
			current.y=vers/rate;
			vers=vers-(vers/rate);
			if (current.y<0){
				if (canvas.anchoredPosition.y>-512) canvas.anchoredPosition=canvas.anchoredPosition+current;
			}else if (current.y>0){
				if (canvas.anchoredPosition.y<960) canvas.anchoredPosition=canvas.anchoredPosition+current;
			}
		}
	}

}
