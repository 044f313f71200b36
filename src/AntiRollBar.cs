/*
 * Couples two wheels' suspensions: each physics step, their compression difference becomes equal
 * and opposite force inputs.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour {

	public Wheel wheel1,wheel2;

	public float coefficient=10000f;
	
	void FixedUpdate () {

		float diff=(wheel1.compression-wheel2.compression)*coefficient;
		wheel1.suspensionForceInput=diff;
		wheel2.suspensionForceInput=-diff;
		
	}
}
