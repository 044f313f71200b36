/*
 * Spins obje one degree about its z axis every frame.
 */
using UnityEngine;

public class SupriseBox : MonoBehaviour {

	public RectTransform obje;

	void Start () {
	
	}

	void Update () {
		obje.eulerAngles=obje.eulerAngles+new Vector3(0,0,1);
	}
}
