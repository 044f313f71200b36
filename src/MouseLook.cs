/*
 * Turns the sibling named "plane" from player input. While a, d, w or s is held, it sends a turn
 * of 2 units each frame. When the key is released, it sends HorTurn or VerTurn. A moving first
 * touch sends its frame delta as the turn.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	private int movedir;
	private Transform craft;

	// Use this for initialization
	void Start () {
		FindCraft();
	}
	
	// Update is called once per frame
	void Update () {
		// On the release frame GetKey is already false, so the else branch sends the release
		// message once.
		if (Input.GetKey ("a")) {			//a d w s

			craft.SendMessage("TurnCraft", -2.00f);
		} 
		else if (Input.GetKeyUp ("a")) {
			
			craft.SendMessage("HorTurn");
		}
		
		if (Input.GetKey ("d")) {

			craft.SendMessage("TurnCraft", 2.00f);
		} 
		else if (Input.GetKeyUp ("d")) {
			
			craft.SendMessage("HorTurn");
		}
		
		if (Input.GetKey ("w")) {
			
			craft.SendMessage("VerticalTurn", 2.00f);
		} 
		else if (Input.GetKeyUp ("w")) {
			
			craft.SendMessage("VerTurn");
		}
		
		if (Input.GetKey ("s")) {

			craft.SendMessage("VerticalTurn", -2.00f);
		} 
		else if (Input.GetKeyUp ("s")) {
			
			craft.SendMessage("VerTurn");
		}

		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);

			if(touch.phase == TouchPhase.Moved){
				float turnx = Input.GetTouch(0).deltaPosition.x;
				float turny = Input.GetTouch(0).deltaPosition.y;
				
				if(Mathf.Abs(turnx) > 0.0f){
					craft.SendMessage("TurnCraft",turnx);
				}
				if(Mathf.Abs(turny) > 0.0f){
					craft.SendMessage("VerticalTurn",turny);
				}
			}
		}
	}

	void FindCraft(){
		// Looks for a child named "plane" under this object's parent, so the object must have a
		// parent. The lookup is done once, in Start.
		craft = transform.parent.FindChild ("plane");
	}
}
