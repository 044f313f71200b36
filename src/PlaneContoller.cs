/*
 * Tilts the object by turn amounts that TurnCraft and VerticalTurn add up. Once a state flag is
 * set, Update shrinks the amount each frame. It rolls or pitches the object for as long as the
 * amount stays above 2.
 */
using UnityEngine;

public class PlaneContoller : MonoBehaviour {

	private float horang;
	private float horstate;
	private float verang;
	private float verstate;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKey ("a")) {
			TurnCraft(1.00f);
		} 
		
		if (horstate == 1.00f) {
			// Each frame keeps 15/16 of the amount, so 32 drops below 2 after 43 frames and the
			// rolling stops.
			horang -= horang / 16;

			// Angles from 181 to 359 become -179 to -1, so rolling stops at -60; for example, 300
			// becomes -60.
			int tilt = (int)Mathf.Abs(transform.localEulerAngles.z);
			if( tilt > 180 && tilt < 360){
				tilt -= 360;
			}

			if (tilt > -60 && Mathf.Abs(horang) > 2.00f){
				transform.Rotate(Vector3.back * Time.deltaTime * 128.00f); 

			}

			if(Mathf.Abs(horang) <= 1.00f){
					horstate = 0.00f;
			}
		}

		// The pitch works the same way on x.
		if (verstate == 1.00f) {
			verang -= verang / 16;
			int tilt = (int)Mathf.Abs(transform.localEulerAngles.x);
			if( tilt > 180 && tilt < 360){
				tilt -= 360;
			}
			if (tilt > -60 && Mathf.Abs(verang) > 2.00f){
				transform.Rotate(Vector3.left * Time.deltaTime * 128.00f);
			}
			if(Mathf.Abs(verang) <= 1.00f){
				verstate = 0.00f;
			}
		}

	}

	public void TurnCraft(float dir){

		horang += dir;
		// Only a positive amount sets the state here, while HorTurn sets it for either direction.
		if( dir > 0.00f){
			horstate = 1.00f; 
		}
		print(" horang = "+horang);
	}

	public void HorTurn(){
		horstate = 1.00f;
	}

	public void VerticalTurn(float dir){
		verang += dir;
		if( dir > 0.00f){
			verstate = 1.00f;
		}
	}

	public void VerTurn(){
		verstate = 1.00f;
	}
}
