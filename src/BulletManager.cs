/*
 * Sells four bullet sections, one at a time. Start reads how many were bought from the "bultime"
 * PlayerPrefs key, shows them as filled bars, then places the take button and sets the next price.
 * TakedBullet pays from the "money" key, fills the next bar and saves the new count.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletManager : MonoBehaviour {

	public AudioSource filing;

	public RectTransform take;
	public RectTransform[] liquids = new RectTransform[4];
	public Text[] prices = new Text[2];

	public Text mymny;

	private int secid;
	private int price; 

	// Use this for initialization
	void Start () {
		// A key that was never saved gives zero, so a new player starts with no filled sections.
		secid = PlayerPrefs.GetInt ("bultime");

		SetBars(); 	// set filled section into this bonus && make take position more 2 right 
	}

	void SetBars(){

		for (int i=0; i<secid; i++) {
			liquids[i].gameObject.SetActive (true);
			liquids[i].SendMessage("FullInBar");
		}
		// With all four bought there is nothing left to buy, so the take button and its price text
		// are removed.
		if (secid == 4) {
			Destroy(take.gameObject);
			Destroy(prices [0].gameObject);
		} else {
			SetTakePos ();
		}
	}

	void SetTakePos(){

		// Each bought section moves the take button 95 units right: 110, 205, 300, 395.
		switch (secid) {
		case 1:
			take.anchoredPosition = new Vector2(205,-16);
			break;
		case 2:
			take.anchoredPosition = new Vector2(300,-16);
			break;
		case 3:
			take.anchoredPosition = new Vector2(395,-16);
			break;
		default:
			take.anchoredPosition = new Vector2(110,-16);
			break;
		}

		SetPrices ();
	}

	void SetPrices(){
		switch (secid) {
		case 1:
			prices[0].text = "20.000";
			prices[1].text = "20.000";
			price = 20000;
			break;
		case 2:
			prices[0].text = "30.000";
			prices[1].text = "30.000";
			price = 30000;
			break;
		case 3:
			prices[0].text = "50.000";
			prices[1].text = "50.000";
			price = 50000;
			break;
		default:
			prices[0].text = "10.000";
			prices[1].text = "10.000";
			price = 10000;
			break;
		}
	}

	public void TakedBullet(){
		int mmny = PlayerPrefs.GetInt ("money");

		// With too little money nothing changes.
		if (mmny >= price) {
			mmny -= price;
			PlayerPrefs.SetInt ("money", mmny);
			mymny.SendMessage ("SetUi", mmny);

			// secid still holds the old count here, so it points at the first empty bar; for
			// example, a count of 2 fills liquids[2].
			liquids [secid].gameObject.SetActive (true);
			liquids [secid].SendMessage ("FillInBar");
			filing.Play();

			secid++;
			PlayerPrefs.SetInt ("bultime", secid);
			if (secid == 4) {
				Destroy (take.gameObject);
				Destroy (prices [0].gameObject);
			} else {
				SetTakePos ();
			}
		}
	}
}
