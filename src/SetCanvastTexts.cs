using UnityEngine;
using UnityEngine.UI;

public class SetCanvastTexts : MonoBehaviour {

	public Text money;

	public void SetMoneyText(){
		
		int mny = PlayerPrefs.GetInt ("money");

		money.text = SetIntText (mny);
	}

	/// <summary>
	/// Dots separate thousands: 1234567 gives "1.234.567" and 45000 gives "45.000". Values under
	/// 1000 print unchanged.
	/// </summary>
	private string SetIntText(int num){
		string strtxt = string.Empty;
		string numtxt = string.Empty + num;

		int mn, tsn, hndrd;

		mn = num / 1000000;
		tsn = (num % 1000000) / 1000;
		hndrd = num % 1000;

		if (mn > 0) {
			strtxt += mn + "." + numtxt.Substring (numtxt.Length - 6, 3) + "." + numtxt.Substring (numtxt.Length - 3, 3); 
		} else if (tsn > 0) {
			strtxt += tsn + "." + numtxt.Substring (numtxt.Length - 3, 3);
		} else {
			strtxt += hndrd;
		}

		return strtxt;
	}
}
