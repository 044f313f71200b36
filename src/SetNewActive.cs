/*
 * Reactivates every direct child of this object when AgainActive is called.
 */
using UnityEngine;

public class SetNewActive : MonoBehaviour {

	public void AgainActive(){
		foreach (Transform kid in transform){
			kid.gameObject.SetActive(true);
		}

	}
}
