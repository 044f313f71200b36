/*
 * Applies quadratic drag each frame in the object's local axes, so each axis has its own
 * coefficient.
 */
using UnityEngine;

public class AerodynamicResistance : MonoBehaviour {

	public Vector3 coefficients=new Vector3(3.0f,4.0f,0.5f);
	
	void Update () {

		Vector3 localVelocity=transform.InverseTransformDirection(rigidbody.velocity);
		Vector3 absVelocity=new Vector3(Mathf.Abs(localVelocity.x),Mathf.Abs(localVelocity.y),Mathf.Abs(localVelocity.z));
		
		// Multiplying v by |v| keeps the sign; e.g. local x velocity 2 with coefficient 3 gives
		// 2*2*(-6) = -24.
		Vector3 drag=Vector3.Scale(Vector3.Scale(localVelocity,absVelocity),-2.0f*coefficients);
		rigidbody.AddForce(transform.TransformDirection(drag));
	}
}
