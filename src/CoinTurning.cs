using UnityEngine;

public class CoinTurning : MonoBehaviour {

	private int rnd;

	// Use this for initialization
	void Start () {
		// Each coin starts at its own angle.
		rnd = Random.Range (0, 360);
		transform.eulerAngles += new Vector3 (0, rnd, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 4 degrees per frame, so the spin speed follows the frame rate.
		transform.eulerAngles += new Vector3 (0, 4.00f, 0);
	}
}
