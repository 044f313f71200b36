/*
 * On start, asks the mymny text object to refresh the money display through SetUi.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPackManager : MonoBehaviour {

	public Text mymny;
	
	void Start () {
		mymny.SendMessage("SetUi");
	}


}
