/*
 * Shows one craft model at a time from children named "craft0" to "craft7", steps through them or
 * jumps to a fixed index, and spins the shown model while scenestate is 1. The chosen index is
 * kept in PlayerPrefs "crfselid". Buying reads the ownership flag "cps"+index, takes the price
 * from "money" and saves the new choice. Other objects learn the current index by SendMessage:
 * maincanvas gets "SetArrowActives", props gets "TakeId" while hancanvas is active, and paybuy
 * gets "ClickedBuy" or "ClickedSelect".
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftTurn : MonoBehaviour {

	public Text pricetext;

	/// <summary>
	/// craftid is the index being shown, selectedid the one saved as chosen; GoLeft and GoRight
	/// keep craftid within 0 to 7.
	/// </summary>
	private int craftid = 0;
	private int selectedid = 0;

	public Transform maincanvas;
	public Transform hancanvas;

	public Transform props;

	public RectTransform paybuy;

	/// <summary>
	/// Only the value 1 makes Update spin the model; SceneState0 and SceneState1 switch it.
	/// </summary>
	private int scenestate = 0;
	private int price = 0;

	void Start() {
		SetCrfSel();
	}

	public void SetReBuy() {
		props.SendMessage("TakeId", craftid);
		
	}

	public void SetCrfSel() {
		// A missing "crfselid" key reads as 0, so the first craft is shown by default.
		selectedid = PlayerPrefs.GetInt("crfselid");
		craftid = selectedid;
		transform.FindChild("craft"+selectedid).gameObject.SetActive(true);
		maincanvas.SendMessage("SetArrowActives", craftid);
	}

	/// <summary>
	/// Puts the display back on the saved choice when browsing has moved away from it.
	/// </summary>
	public void SetNonSelect() {

		if (craftid != selectedid) {
			transform.FindChild("craft"+craftid).gameObject.SetActive(false);
			craftid = selectedid;
			transform.FindChild("craft"+craftid).gameObject.SetActive(true);
		}
		maincanvas.SendMessage("SetArrowActives", craftid);
	}
	



	// Update is called once per frame
	void Update () {
		
		if (scenestate == 1) {
			
			if (Input.touchCount > 0) {

				float newy;
				if (Input.GetTouch(0).phase == TouchPhase.Moved) {
					// A horizontal swipe turns the model 1.28 degrees per pixel, so a 10-pixel
					// drag turns it 12.8 degrees.
					newy = Input.GetTouch(0).deltaPosition.x * 1.28f;
					transform.localEulerAngles -= new Vector3(0f, newy, 0f);
				}
			}

			// A fixed 0.256 degrees per frame keeps the model turning with no touch, so the speed
			// follows the frame rate.
			transform.localEulerAngles -= new Vector3(0f, 0.256f, 0f);
		}
	}

	public void GoRight() {
		
		// At the last index the model stays put, but the messages below are still sent.
		if (craftid < 7) {
			transform.FindChild("craft"+craftid).gameObject.SetActive(false);
			craftid++;
			transform.FindChild("craft"+craftid).gameObject.SetActive(true);
		}

		// Only one receiver is told, and the main canvas takes precedence when both are active.
		if (maincanvas.transform.active) {
			maincanvas.SendMessage("SetArrowActives", craftid);
		} else if (hancanvas.transform.active) {
			props.SendMessage("TakeId", craftid);
		}
		
	}
	
	public void GoLeft() {
		
		if (craftid > 0) {
			transform.FindChild("craft"+craftid).gameObject.SetActive(false);
			craftid--;
			transform.FindChild("craft"+craftid).gameObject.SetActive(true);
		}

		if (maincanvas.transform.active) {
			maincanvas.SendMessage("SetArrowActives", craftid);
		} else if (hancanvas.transform.active) {
			props.SendMessage("TakeId", craftid);
		}
		
	}



	/// <summary>
	/// Nothing is sent when index 0 is already shown, and maincanvas is never told here.
	/// </summary>
	public void SetFalcons() {

		if (craftid != 0) {
			transform.FindChild("craft"+craftid).gameObject.SetActive(false);
			craftid = 0;
			transform.FindChild("craft"+craftid).gameObject.SetActive(true);

			if (hancanvas.transform.active) {
				props.SendMessage("TakeId", craftid);
			}
		}
	}



	public void SetPredators() {

		if (craftid != 4) {
			transform.FindChild("craft"+craftid).gameObject.SetActive(false);
			craftid = 4;
			transform.FindChild("craft"+craftid).gameObject.SetActive(true);
			
			if (hancanvas.transform.active) {
				props.SendMessage("TakeId", craftid);
			}
		}
	}


	public void SetTitans() {
		
	}

	public void SceneState0() {
		scenestate = 0;
	}

	public void SceneState1() {
		scenestate = 1;
	}

	public void ShieldOnClicked() {

	}

	public void TakedCraft() {
		
		// A flag of 0, or a missing key, takes the buy path and 1 takes the select path. Any other
		// value does nothing.
		int buyornot = PlayerPrefs.GetInt("cps"+craftid);
		if (buyornot == 0) {
			SetPrice();
			int alMon = PlayerPrefs.GetInt("money");
			// With too little money nothing changes at all.
			if (alMon >= price) {
				
				alMon-=price;
				PlayerPrefs.SetInt("money", alMon);
				
				// The old choice is read before it is overwritten, so paybuy receives the previous
				// index.
				int ocid = PlayerPrefs.GetInt("crfselid");
				
				selectedid = craftid;
				PlayerPrefs.SetInt("crfselid", selectedid);
				
				pricetext.text = SetIntText(alMon);
				paybuy.SendMessage("ClickedBuy", ocid);
				
				SetLiness(craftid);
			}
		} else if (buyornot == 1) {
			selectedid = craftid;
			paybuy.SendMessage("ClickedSelect", craftid);
		}
	}

	private void SetPrice() {
		// Index 0 and any index outside 1 to 7 cost 0.
		switch (craftid) {
		case 1:
			price = 10000;
			break;
		case 2:
			price = 20000;
			break;
		case 3:
			price = 40000;
			break;
		case 4:
			price = 100000;
			break;
		case 5:
			price = 120000;
			break;
		case 6:
			price = 150000;
			break;
		case 7:
			price = 250000;
			break;
		default:
			price = 0;
			break;
		}
	}

	/// <summary>
	/// Groups digits with dots. For 1005000, millions is 1 and digits is "1005000"; the substrings
	/// at 1 and 4 give "005" and "000", so the result is "1.005.000" and the zero padding survives.
	/// 25000 gives "25.000" and 999 gives "999".
	/// </summary>
	private string SetIntText(int num) {
		
		string text = string.Empty;
		string digits = string.Empty + num;
		
		int millions = num / 1000000;
		int thousands = num % 1000000 / 1000;
		int units = num % 1000;
		if (millions > 0) {
			text = text + millions + "." + digits.Substring(digits.Length - 6, 3) + "." + digits.Substring(digits.Length - 3, 3);
		} else if (thousands > 0) {
			text = text + thousands + "." + digits.Substring(digits.Length - 3, 3);
		} else {
			text = text + units;
		}
		
		return text;
	}

	private void SetLiness(int crid) {
		// Loads "gifts/liness" from Resources, parents it to the shown craft at local offset (0,
		// 0.32, 2), and destroys it after one second.
		GameObject effect = (GameObject)Instantiate(Resources.Load("gifts/liness"));
		effect.transform.parent = transform.FindChild("craft"+craftid).transform;
		effect.transform.localPosition = new Vector3(0f, 0.32f, 2f);
		effect.transform.localScale = Vector3.one;
		Destroy(effect, 1f);
	}

}
