using UnityEngine;

/// <summary>
/// Hides the hangar's left arrow at craft 0 and the right one at craft 7.
/// </summary>
public class ArrowActives : MonoBehaviour {

	public GameObject leftarrow;
	public GameObject rightarrow;

	public void SetArrowActives(int craftid){
		leftarrow.SetActive(craftid>0);
		rightarrow.SetActive(craftid<7);
	}
}
