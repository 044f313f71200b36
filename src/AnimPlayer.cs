using UnityEngine;

/// <summary>
/// Plays the Animator state each message names; TutoId plays the state given.
/// </summary>
public class AnimPlayer : MonoBehaviour {

	Animator anim;

	void Awake () {
		anim=gameObject.GetComponent<Animator>();
	}

	public void PlayAnim () {
		anim.Play("play");
	}

	public void GoForContinue () {
		anim.Play("continue");
	}

	public void Filled () {
		anim.Play("filled");
	}

	public void TutoId (string id) {
		anim.Play(id);
	}
}
