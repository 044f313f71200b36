/*
 * Scrolls a canvas vertically by touch with eased motion. Finger drags add pending travel, and
 * each frame moves the canvas one rate-th of it. The rate is 8 while touching and 16 after
 * release. After release, travel is replaced so the canvas is pulled back inside 64 to 600.
 */
using UnityEngine;

public class ShopScroller : MonoBehaviour {

	public RectTransform canvas;
	public RectTransform mymny;
	Vector2 step=new Vector2(0,0);
	float travel;
	int statetype;

	int scrollstate;

	float rate;

	void Start () {
		scrollstate=1;
	}

	void Awake(){
		// The money display is refreshed in Awake, before Start sets scrollstate.
		mymny.SendMessage("SetUi");
	}

	void Update () {
		if (Input.touchCount>0){
			if (Input.GetTouch(0).phase==TouchPhase.Began){
				statetype=1;
				rate=8;
			}
			if (Input.GetTouch(0).phase==TouchPhase.Moved){
				// Pending travel grows by the finger movement, tripled.
				travel=travel+Input.GetTouch(0).deltaPosition.y*3;
			}
			if ((Input.GetTouch(0).phase==TouchPhase.Ended)||Input.GetTouch(0).phase==TouchPhase.Canceled){
				rate=16;
				statetype=-1;
			}
		}

		if (statetype==-1){
			if (canvas.anchoredPosition.y>600) travel=-(canvas.anchoredPosition.y-600);
			if (canvas.anchoredPosition.y<64) travel=-(canvas.anchoredPosition.y-64);
		}

		// Movement stops once less than 8 units remain; e.g. travel 80 at rate 8 moves 10 and
		// leaves 70.
		if (Mathf.Abs(travel)>8){
			step.y=travel/rate;
			travel=travel-(travel/rate);
			if (step.y<0){
				// A step is applied only while the canvas is still inside -512 to 960 in its
				// direction.
				if (canvas.anchoredPosition.y>-512) canvas.anchoredPosition=canvas.anchoredPosition+step;
			}else if (step.y>0){
				if (canvas.anchoredPosition.y<960) canvas.anchoredPosition=canvas.anchoredPosition+step;
			}
		}
	}

}
