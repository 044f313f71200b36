/*
 * Shows or hides the add and coin elements and enables or disables the take Button along with
 * them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AddNitroOnPlay : MonoBehaviour {

	public RectTransform add;
	public RectTransform coin;
	public RectTransform take;

	public void TakeAble(){
		add.gameObject.SetActive (true);
		coin.gameObject.SetActive (true);
		
		// Only the Button component is toggled, so the take object itself stays visible.
		Button btn = take.gameObject.GetComponent<Button> ();
		btn.enabled = true;
	}

	public void UnTakeAble(){
		add.gameObject.SetActive (false);
		coin.gameObject.SetActive (false);

		Button btn = take.gameObject.GetComponent<Button> ();
		btn.enabled = false;
	}
}
