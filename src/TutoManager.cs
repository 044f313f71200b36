/*
 * Runs a practice tutorial as a frame-counted state machine. Start shows a starting message, and
 * 128 frames later step 0 (scroll right) appears. Each TutoFeed call from 1 to 5 queues its step
 * two frames later. A call with 6 removes the hint images and shows the ready message after 32
 * frames. 160 frames after that, joy is told Tutook, dotuto is saved as 1 and this object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoManager : MonoBehaviour {

	public Transform mine;
	public RectTransform joy;
	public Image touch;
	public Image scroll;

	public Text[] txt;

	int timer;
	int feed;

	void Start () {
		SetTuText(-1);
	}
	
	void Update () {
		if (timer>0){
			timer--;
			// feed decides what happens when timer reaches zero: -1, 6 and -2 are fixed
			// transitions, and any other value shows that step.
			if (feed==-1){
				if (timer==0) SetTuText(0);
			}else if (feed==6){
				if (timer==0) SetTuText(-2);
			}else if (feed==-2){
				if (timer==0) {
					joy.SendMessage("Tutook");
					PlayerPrefs.SetInt("dotuto",1);
					Destroy(gameObject);
				}
			}else{
				if (timer==0) SetTuText(feed);
			}
		}
	}

	public void TutoFeed(int type){
		switch (type){
		case 1 : timer=2; feed=1; break;
		case 2 : timer=2; feed=2; break;
		case 3 : timer=2; feed=3; break;
		case 4 : timer=2; feed=4; break;
		case 5 : timer=2; feed=5; break;
		case 6 : 
			Destroy(touch.gameObject);
			Destroy(scroll.gameObject);
			timer=32; feed=6; break;
		}
	}

	/// <summary>
	/// Each step sets both texts, shows the scroll or touch hint, and sends the same step name to
	/// that hint and to joy; step 5 also activates mine.
	/// </summary>
	void SetTuText(int tid){
		switch (tid){
		case 0 : txt[0].text="Scroll Right"; txt[1].text="Scroll Right";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toright");
			joy.SendMessage("TutoSet","toright"); break; 
		case 1 : txt[0].text="Scroll Left"; txt[1].text="Scroll Left";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toleft");
			joy.SendMessage("TutoSet","toleft"); break; 
		case 2 : txt[0].text="Scroll Down"; txt[1].text="Scroll Down";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","todown");
			joy.SendMessage("TutoSet","todown"); break; 
		case 3 : txt[0].text="Scroll Up"; txt[1].text="Scroll Up";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toup");
			joy.SendMessage("TutoSet","toup"); break; 
		case 4 : txt[0].text="Touch Side"; txt[1].text="Touch Side";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(true);
			touch.SendMessage("TutoId","tohalf"); 
			joy.SendMessage("TutoSet","tohalf"); break; 
		case 5: txt[0].text="Touch Fire"; txt[1].text="Touch Fire";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(true);
			touch.SendMessage("TutoId","tohit"); 
			joy.SendMessage("TutoSet","tohit");
			mine.gameObject.SetActive(true);
			break;
		case -1: txt[0].text="Practice Starting..."; txt[1].text="Practice Starting...";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(false);
			feed=-1; timer=128; break;
		case -2: txt[0].text="You are ready..."; txt[1].text="You are ready...";
			feed=-2; timer=160; break;
		}
	}

}
