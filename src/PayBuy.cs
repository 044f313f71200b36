/*
 * Shows one item's buy/select button in one of three looks. State 0 shows the price and can be
 * clicked, 1 hides the price and can be clicked, and 2 hides the price and cannot be clicked.
 * Per-item states are saved as "cps" plus the item id, and "crfselid" holds the selected id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayBuy : MonoBehaviour 
{
	public Image picon;
	public RectTransform price;
	public Sprite[] types;

	public void ClickedBuy(int cid)
	{
		int oldselid=PlayerPrefs.GetInt("crfselid");
		PlayerPrefs.SetInt("cps"+oldselid,2);
		PlayerPrefs.SetInt("cps"+cid,1);
		SetPayBuy(2);
	}
	public void ClickedSelect(int cid)
	{
		// Selecting puts the old selection back to 1, marks cid as 2 and saves cid as the
		// selection.
		int oldselid=PlayerPrefs.GetInt("crfselid");
		PlayerPrefs.SetInt("cps"+oldselid,1);
		PlayerPrefs.SetInt("cps"+cid,2);
		PlayerPrefs.SetInt("crfselid",cid);
		SetPayBuy(2);
	}
	/// <summary>
	/// Unknown states show as buyable.
	/// </summary>
	public void SetPayBuy(int state)
	{
		switch(state)
		{
		case 0:
			// pimage and pbut are declared here but scoped to the whole switch. The later cases
			// assign and reuse them, so moving or removing this case breaks the others.
			Image pimage=picon.gameObject.GetComponent<Image>();
			pimage.sprite=types[0];			
			price.gameObject.SetActive(true);
			Button pbut=picon.gameObject.GetComponent<Button>();
			pbut.enabled=true;
			break;
		case 1:
			pimage=picon.gameObject.GetComponent<Image>();
			pimage.sprite=types[1];			
			price.gameObject.SetActive(false);
			pbut=picon.gameObject.GetComponent<Button>();
			pbut.enabled=true;
			break;
		case 2:
			pimage=picon.gameObject.GetComponent<Image>();
			pimage.sprite=types[2];			
			price.gameObject.SetActive(false);
			pbut=picon.gameObject.GetComponent<Button>();
			// A disabled Button stops clicks on the item already in state 2.
			pbut.enabled=false;
			break;
		default:
			pimage=picon.gameObject.GetComponent<Image>();
			pimage.sprite=types[0];			
			price.gameObject.SetActive(true);
			pbut=picon.gameObject.GetComponent<Button>();
			pbut.enabled=true;
			break;
		}
	}
}
