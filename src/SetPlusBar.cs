/*
 * Hides the energy child's Image when SetTakedPower arrives; the bar object stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPlusBar : MonoBehaviour {

	public void SetTakedPower(){
		RectTransform kid=(RectTransform)transform.Find("energy");
		Image image=kid.gameObject.GetComponent<Image>();
		image.enabled=false;
	}
}
