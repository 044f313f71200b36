using UnityEngine;
using UnityEngine.UI;

public class SetUiText : MonoBehaviour {

	public Text txt;

	public void SetUi(){
		int dig=PlayerPrefs.GetInt("money");
		txt.text=string.Empty+SetIntText(dig);
	}

	/// <summary>
	/// Groups digits with dots, e.g. 1234567 gives "1.234.567" and 45678 gives "45.678"; padded
	/// groups come from the string form.
	/// </summary>
	string SetIntText(int num){
		string outt=string.Empty;
		string abs=string.Empty+num;
		int mr=num/1000000;
		int ms=(num%1000000)/1000;
		int ns=num%1000;
		if (mr>0) outt=outt+mr+"."+abs.Substring(abs.Length-6,3)+"."+abs.Substring(abs.Length-3,3);
		else if (ms>0) outt=outt+ms+"."+abs.Substring(abs.Length-3,3);
		else outt=outt+ns;
		return outt;
	}

}
