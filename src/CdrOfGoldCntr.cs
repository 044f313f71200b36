using UnityEngine;

public class CdrOfGoldCntr : MonoBehaviour {

	public Transform burst, goldtext;
	private int goldcnt;
	private int timer;
	
	// Update is called once per frame
	void Update () {
		if (timer > 0) {
			timer--;
			if( timer == 0){
				goldtext.SendMessage("SetNumber",goldcnt);
				burst.gameObject.SetActive(true);
			}
		}
	}

	public void SetGoldCounter(int cnt){
		goldcnt = cnt;
		// Counted in frames, so the delay is half a second only at 60 fps.
		timer = 30;	// half sec	
	}
}
