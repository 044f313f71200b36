using UnityEngine;

/// <summary>
/// Rolls the craft's model "craft": 30 degrees toward a side move while SetRotateId keeps coming,
/// 90 degrees from HalfRotate until HalfReRotate, and eases back to level otherwise.
/// </summary>
public class CraftRoll : MonoBehaviour {

	private Transform model;
	private float angle;
	private float target;
	private bool side;
	private bool half;

	void Awake () {
		model=transform.Find("craft");
	}

	void Update () {
		if (!side && !half) {
			target=0;
		}
		side=false;
		// Eases an eighth of the gap each frame.
		angle+=(target-angle)/8;
		Vector3 eul=model.localEulerAngles;
		model.localEulerAngles=new Vector3(eul.x,eul.y,angle);
	}

	/// <summary>
	/// A move to the left (-1) banks to +30, the side HalfRotate(1) rolls to.
	/// </summary>
	public void SetRotateId(int id){
		if (!half) {
			target=-id*30f;
			side=true;
		}
	}

	public void SetReRotate(){
		if (!half) {
			target=0;
		}
	}

	public void HalfRotate(int id){
		half=true;
		target=id*90f;
	}

	public void HalfReRotate(){
		half=false;
		target=0;
	}
}
