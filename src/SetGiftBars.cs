using UnityEngine;

/// <summary>
/// Shows up to five timed power-up bars; barcnt counts the bars currently shown and picks each new
/// bar's slot.
/// </summary>
public class SetGiftBars : MonoBehaviour {

	public RectTransform[] bars;
	int barcnt;
	public int[] barids=new int[5];

	void Start () {
		barids = new int[5];
	}

	/// <summary>
	/// Number keys 1 to 5 trigger the same bar setters that other objects reach by message.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown("1")) SetShieldBar();
		if (Input.GetKeyDown("2")) SetNitroBar();
		if (Input.GetKeyDown("3")) SetGx2Bar();
		if (Input.GetKeyDown("4")) SetDx2Bar();
		if (Input.GetKeyDown("5")) SetPlusBar();
	}

	public void SetShieldBar(){
		// A bar already shown keeps its slot and is only refilled.
		if (!bars[0].gameObject.activeSelf) {
			bars[0].gameObject.SetActive(true);
			// Records which bar type fills slot barcnt, so SetBarPos can place its bar.
			barids[barcnt]=0;
			SetBarPos();
			barcnt++;
		}
		// The energy child gets its bar type, which later comes back as typid in SetBarResult.
		bars[0].transform.Find("energy").transform.SendMessage("SetDefaults", 0);
	}

	public void SetNitroBar(){
		if (!bars[1].gameObject.activeSelf) {
			bars[1].gameObject.SetActive(true);
			barids[barcnt]=1;
			SetBarPos();
			barcnt++;
		}
		bars[1].transform.Find("energy").transform.SendMessage("SetDefaults", 1);
	}

	public void SetGx2Bar(){
		if (!bars[2].gameObject.activeSelf) {
			bars[2].gameObject.SetActive(true);
			barids[barcnt]=2;
			SetBarPos();
			barcnt++;
		}
		bars[2].transform.Find("energy").transform.SendMessage("SetDefaults", 2);
	}

	public void SetDx2Bar(){
		if (!bars[3].gameObject.activeSelf) {
			bars[3].gameObject.SetActive(true);
			barids[barcnt]=3;
			SetBarPos();
			barcnt++;
		}
		bars[3].transform.Find("energy").transform.SendMessage("SetDefaults", 3);
	}

	public void SetPlusBar(){
		// The plus bar takes no slot and leaves barcnt unchanged.
		bars[4].gameObject.SendMessage("SetTakedPower");
	}

	/// <summary>
	/// Only slots 0 and 1 have positions; a third active bar keeps its current anchoredPosition.
	/// </summary>
	void SetBarPos(){
		switch (barcnt){
		case 0 : bars[barids[barcnt]].anchoredPosition=new Vector2(242,-152); break;
		case 1 : bars[barids[barcnt]].anchoredPosition=new Vector2(320,-240); break;
		}
	}

	/// <summary>
	/// typid is the bar type that ended; the camera or its root is told which power ended.
	/// </summary>
	public void SetBarResult(int typid){
		barcnt--;
		bars[typid].gameObject.SetActive(false);
		if (typid==0) Camera.main.SendMessage("NotShibox");
		else if (typid==2) Camera.main.SendMessage("NotGx2");
		else if (typid==3) Camera.main.transform.root.SendMessage("NotDx2");
		else if (typid==1) Camera.main.transform.root.SendMessage("NotNitro");
	}

}
