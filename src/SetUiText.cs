/*
 * Shows the saved money with dots between groups of thousands.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUiText : MonoBehaviour {

	public Text txt;

	public void SetUi(){
		int money=PlayerPrefs.GetInt("money");
		txt.text=string.Empty+SetIntText(money);
	}

	string SetIntText(int num){
		string text=string.Empty;
		string digits=string.Empty+num;
		int millions=num/1000000;
		int thousands=(num%1000000)/1000;
		int units=num%1000;
		// The groups come from the last six digits of the decimal string; e.g. 1234567 gives
		// 1.234.567 and 4500 gives 4.500.
		if (millions>0) text=text+millions+"."+digits.Substring(digits.Length-6,3)+"."+digits.Substring(digits.Length-3,3);
		else if (thousands>0) text=text+thousands+"."+digits.Substring(digits.Length-3,3);
		else text=text+units;
		return text;
	}

}
