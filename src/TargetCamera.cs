/*
 * Eases the camera's local height toward an offset set by SetVerHeight, moving a 32nd of the
 * remainder each frame and only while inside ±40.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {

	float verdistance;
	void Start () {
	
	}

	void Update () {
		if (Mathf.Abs(verdistance)>1){
			float step=(verdistance/32);
			verdistance=verdistance-step;
			if (verdistance>0){
				if (transform.localPosition.y<40) transform.localPosition=transform.localPosition+new Vector3(0,step,0);
			}else{
				if (transform.localPosition.y>-40) transform.localPosition=transform.localPosition+new Vector3(0,step,0);
			}
		}
	}

	public void SetVerHeight(float offset){
		verdistance=offset;
	}

}
