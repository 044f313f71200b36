/*
 * Picks one of the children coin0 to coin8 at random and swaps it for an instance of gifts/bonus1.
 * The bonus is placed at the same local position under this object.
 */
using UnityEngine;

public class SetBonus : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int rnd = Random.Range (0,9);	// 0 - 8
		Transform coin = transform.Find ("coin"+rnd);
		if (coin == null) {
			return;		// redundant coin cell
		}

		int gftid = 1;

		GameObject bonus = (GameObject)Instantiate (Resources.Load ("gifts/bonus" + gftid));
		bonus.transform.parent = transform;
		bonus.transform.localPosition = coin.transform.localPosition;

		Destroy (coin.gameObject);
	}
	
}
