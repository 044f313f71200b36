/*
 * Plays a staged result screen after SetSometimes supplies a score and coin total. Update reveals
 * four panels at fixed frame counts, counts the score and then the coins upward in steps, shows
 * home and next buttons disabled, and enables them after a delay. managetype tracks the reveal
 * stage, counterstate the counting stage and addtime the button delay, all in frames. SetSometimes
 * also credits the coins to the stored "money" value at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailedPackManager : MonoBehaviour {
	public RectTransform cap,scored,wincoin,prepack;
	public RectTransform home,next;
	public Text score,coins;
	public RectTransform prestige;
	public AudioSource piehit,counter;

	int scrfinal,scrcurrent,scrcounter;
	int coinfinal,coincurrent,coincounter;
	int counterstate;


	int managetype;
	int timemanage;
	int addtime;
	
	// Update is called once per frame
	void Update () {

		if (managetype==1) {
			timemanage++;
			// Panels appear 8 frames apart, from frame 16 to 40; counting begins at frame 48.
			if (timemanage==16) {
				cap.gameObject.SetActive(true);
				piehit.Play();
			}else if (timemanage==24) {
				scored.gameObject.SetActive(true);
				piehit.Play();
			}else if (timemanage==32) {
				wincoin.gameObject.SetActive(true);
				piehit.Play();
			}else if (timemanage==40) {
				prepack.gameObject.SetActive(true);
				piehit.Play();
			}else if (timemanage==48) {
				counterstate=1;
				managetype=2;
				counter.Play();
			}

		} else if (managetype==3) {
			timemanage++;
			if (timemanage==24) {
				home.gameObject.SetActive(true);
				piehit.Play();
				Button btn=home.gameObject.GetComponent<Button>();
				// The buttons are shown disabled. SetBtns re-enables them when addtime hits 0, 64
				// frames after next appears, and ShowAdd is sent with 16 frames left.
				btn.enabled=false;
			}else if (timemanage==32) {
				next.gameObject.SetActive(true);
				piehit.Play();
				managetype=4;
				Button btn=next.gameObject.GetComponent<Button>();
				btn.enabled=false;

				addtime=64;
			}
		}

		if (addtime>0) {
			addtime--;
			if (addtime==16) {
				SendMessage("ShowAdd");
			}

			if (addtime==0) {
				SetBtns();
			}
		}


		if (counterstate==1) {
			//for score
			if (scrcurrent+scrcounter<scrfinal) {
				scrcurrent+=scrcounter;
				score.text=string.Empty+scrcurrent;
			}else if (scrcurrent<=scrfinal) {
				scrcurrent=scrfinal;
				// The final score is shown in thousands with a zero-padded three-digit fraction:
				// 12345 becomes "12.345", 12005 becomes "12.005".
				score.text=string.Empty+scrcurrent/1000;
				if (scrcurrent%1000<10) {
					score.text+=".00"+scrcurrent%1000;
				}else if (scrcurrent%1000<100) {
					score.text+=".0"+scrcurrent%1000;
				}else{
					score.text+="."+scrcurrent%1000;
				}
				counterstate=2;
				counter.Play();
			}
		}else if (counterstate==2) {
			//for coin
			if (coincurrent+coincounter<coinfinal) {
				coincurrent+=coincounter;
				coins.text=string.Empty+coincurrent;
			}else if (coincurrent<=coinfinal) {
				coincurrent=coinfinal;
				coins.text=string.Empty+coincurrent;
				counterstate=3;
				managetype=3;
				timemanage=0;
			}
			// If the step is at least the total, the coins jump straight to their final value.
			if (coincounter>=coinfinal) {
				coincurrent=coinfinal;
				coins.text=string.Empty+coincurrent;
				counterstate=3;
				managetype=3;
				timemanage=0;
			}
		}
	}
	public void SetBtns(){
		Button btn=home.gameObject.GetComponent<Button>();
		btn.enabled=true;
		btn=next.gameObject.GetComponent<Button>();
		btn.enabled=true;
	}
	public void SetSometimes(int[] nums){
		int frames=32;
		scrfinal=nums[0];
		// The score step is a 32nd of the total, at least 4, so counting takes about 32 frames:
		// 1000 steps by 31, 64 steps by 4.
		scrcounter=scrfinal/frames;
		scrcurrent=0;
		if (scrcounter<4) {
			scrcounter=4;
		}
		
		coinfinal=nums[1];
		// The coin step is the total divided by 32 when the total exceeds 32, otherwise 1, then
		// raised to at least 2: 320 gives 10, 20 gives 2.
		if (frames<coinfinal) {
			coincounter=coinfinal/frames;
		}else {
			coincounter=1;
		}
		if (coincounter<2) {
			coincounter=2;
		}

		managetype=1;
		timemanage=0;

		//for money process

		int money=PlayerPrefs.GetInt("money");
		money+=coinfinal;
		PlayerPrefs.SetInt("money",money);
	}

}
