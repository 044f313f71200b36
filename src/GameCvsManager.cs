/*
 * Switches the game's UI panels after a short delay. Each Get method records a target in packstate
 * and starts an opentime countdown (16 frames, or 32 for completion), often with a sound, and
 * Update calls the matching Set method when the countdown reaches zero. Set methods toggle panels
 * and forward the stats array by SendMessage. SetPause, GetContinuePack and GameCompleted store
 * the array, and later panel openings reuse it. Home, replay and next load scenes.
 */
using UnityEngine;

public class GameCvsManager : MonoBehaviour {
	public RectTransform gamepack,pausepack,failpack,conipack,comppack,prespack;
	public RectTransform gameup,gamedown,gameleft,gameright;
	public AudioSource packcome,packgo,swipcome,swipgo;

	int opentime;
	int packstate;
	int[] stats;

	public void SetDefaultCvs(){
		gameup.gameObject.SetActive (true);
		gamedown.gameObject.SetActive (true);
		gameleft.gameObject.SetActive (true);
		gameright.gameObject.SetActive (true);
		packcome.Play ();
	}
	void Awake(){
		// Resetting watchcnt here lets each scene load offer the continue panel and video once.
		PlayerPrefs.SetInt ("watchcnt", 0);
	}
	// Update is called once per frame
	void Update () {
		if (opentime>0) {
			opentime--;
			if (opentime==0) {
				if (packstate==3) {
					SetPausePack();
				} else if (packstate==4) {
					SetGameOfPause();
				} else if (packstate==7) {
					SetContinuePack();
				} else if (packstate==8) {
					SetFailedOfCon();
				} else if (packstate==9) {
					SetGameOfPause ();
				}else if (packstate==10) {
					SetHome ();
				}else if (packstate==11) {
					SetReplay ();
				}else if (packstate==12) {
					SetNext ();
				}else if (packstate==14) {
					SetMainOfCon ();
				}else if (packstate==99) {
					GameSuccess ();
				}else {
					SetGameOfPause ();
				}
			}
		}
	}
	public void GetPausePack(){
		packstate = 3;
		opentime = 16;
		packcome.Play ();
	}
	public void SetPausePack(){
		gamepack.gameObject.SetActive (false);
		pausepack.gameObject.SetActive (true);
		pausepack.SendMessage ("SetParameters",stats);
		packgo.Play ();
	}
	public void GetGameOfPause(){
		packstate = 4;
		opentime = 16;
		packcome.Play ();
	}
	public void SetGameOfPause(){
		pausepack.gameObject.SetActive (false);
		gamepack.gameObject.SetActive (true);
		packgo.Play ();
	}
	public void SetPause(int[] cnts){
		stats=cnts;
		if (pausepack.gameObject.activeSelf) {
			pausepack.SendMessage("SetParameters",stats);
		}
	}
	public void GetContinuePack(int[] stas){
		stats=stas;
		packstate = 7;
		opentime = 16;
		// The four arrow panels are told to leave before the continue screen opens.
		gameup.SendMessage ("GoForContinue");
		gamedown.SendMessage ("GoForContinue");
		gameleft.SendMessage ("GoForContinue");
		gameright.SendMessage ("GoForContinue");
		packcome.Play ();
	}
	public void SetContinuePack(){
		// The continue panel is offered only before a video has been watched in this scene;
		// afterwards a failure goes straight to the failed panel.
		if (PlayerPrefs.GetInt ("watchcnt") < 1) {
			gamepack.gameObject.SetActive (false);
			conipack.gameObject.SetActive (true);
			swipcome.Play ();
			conipack.transform.Find ("Continue").SendMessage ("Initilaze");
		}else {
			gamepack.gameObject.SetActive (false);
			failpack.gameObject.SetActive(true);
			failpack.SendMessage("SetSometimes",stats);
			swipcome.Play();
		}
	}
	public void GetFailedOfCon(){
		packstate = 8;
		opentime = 16;
		swipgo.Play ();
	}
	public void SetFailedOfCon(){
		conipack.gameObject.SetActive (false);
		failpack.gameObject.SetActive(true);
		failpack.SendMessage("SetSometimes",stats);
		swipcome.Play();
	}
	public void SetCompleteOfCon(){
		conipack.gameObject.SetActive (false);
		comppack.gameObject.SetActive(true);
		comppack.SendMessage("SetSometimes",stats);
		swipcome.Play();
	}
	public void GetHome(){
		packstate = 10;
		opentime = 16;
	}
	public void SetHome(){
		Application.LoadLevel (0);
	}
	public void GetReplay(){
		packstate = 11;
		opentime = 16;
	}
	public void SetReplay(){
		int mission = PlayerPrefs.GetInt ("previous");
		// Replay loads the scene index stored under "previous".
		Application.LoadLevel (mission);
		
	}
	public void GetNext(){
		packstate = 12;
		opentime = 16;
	}
	public void SetNext(){
		// The "Next" flag is saved before loading scene 0.
		PlayerPrefs.SetInt ("Next",1);
		Application.LoadLevel (0);
	}
	public void SetResultPack(){
		SetFailedOfCon();
	}
	public void GameCompleted(int[] stas){
		stats = stas;
		packstate = 99;
		opentime = 32;
		gameup.SendMessage ("GoForContinue");
		gamedown.SendMessage ("GoForContinue");
		gameleft.SendMessage ("GoForContinue");
		gameright.SendMessage ("GoForContinue");
		packcome.Play ();

		// missionid is incremented when completion is reported, 32 frames before the success panel
		// appears.
		SetMissionId ();
	}
	public void GameSuccess(){
		gamepack.gameObject.SetActive (false);
		comppack.gameObject.SetActive(true);
		comppack.SendMessage("SetSometimes",stats);
		swipcome.Play();
	}
	void SetMissionId(){
		int missid = PlayerPrefs.GetInt ("missionid");
		PlayerPrefs.SetInt ("missionid", missid + 1);
	}	



	//fast fail 
	public void GetSkip(){
		// FillCircle calls this when the countdown empties, reusing state 8 to move from the
		// continue panel to the failed panel.
		packstate = 8;
		opentime = 16;
	}

	///join to presting window

	public void GetPresPack(){
		Animator anim = comppack.transform.Find ("CompleteCvs").gameObject.GetComponent<Animator> ();
		anim.enabled = false;
		if (comppack!=null){
			comppack.SendMessage("SetAllAnims");
		}
		if (comppack!=null){
			comppack.gameObject.SetActive(false);
		}
		if (prespack!=null){
			prespack.gameObject.SetActive(true);
		}

	}
	public void GetPresOfCom(){
		if (comppack!=null){
			comppack.gameObject.SetActive(true);
			comppack.SendMessage("SetAddAgain");
		}
	}

	public void GetMainOfCon(){
		packstate = 14;
		opentime = 16;
		swipgo.Play ();
	}
	public void SetMainOfCon(){
		conipack.gameObject.SetActive (false);
		gamepack.gameObject.SetActive (true);
		packgo.Play ();
		// After a continue, the camera's parent receives Watched and the game panel receives
		// SetGoon to resume play.
		Camera.main.transform.parent.SendMessage ("Watched");
		gamepack.SendMessage ("SetGoon");
	}
}
