/*
 * Plays one of three named Animator states on request, using the Animator cached in Awake.
 */
using UnityEngine;

public class Vibration : MonoBehaviour {

	Animator anim;

	void Awake () {
		anim=gameObject.GetComponent<Animator>();
	}
	
	public void Vibra () {
		anim.Play("vibra");
	}

	public void SetFow(){
		anim.Play("fow");
	}

	public void SetNonFow(){
		anim.Play("refow");
	}

}
