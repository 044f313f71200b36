/*
 * Writes the saved "money" value into a Text, with dots between groups of three digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetCanvastTexts : MonoBehaviour {

	public Text money;

	public void SetMoneyText(){
		
		int mny = PlayerPrefs.GetInt ("money");

		money.text = SetIntText (mny);
	}

	private string SetIntText(int num){
		string text = string.Empty;
		string digits = string.Empty + num;

		int millions, thousands, units;

		millions = num / 1000000;
		thousands = (num % 1000000) / 1000;
		units = num % 1000;

		// For example, 1234567 gives "1.234.567" and 12345 gives "12.345". The lower groups are
		// cut from the full digit string, so their zeros stay: 1005 gives "1.005".
		if (millions > 0) {
			text += millions + "." + digits.Substring (digits.Length - 6, 3) + "." + digits.Substring (digits.Length - 3, 3); 
		} else if (thousands > 0) {
			text += thousands + "." + digits.Substring (digits.Length - 3, 3);
		} else {
			text += units;
		}

		return text;
	}
}
