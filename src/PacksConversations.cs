/*
 * Passes calls on to the collector, manager and gamepack objects with SendMessage. GameFinished
 * stores the stats and SetFinalCanvas forwards them later, so GameFinished must come first or a
 * null array is sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PacksConversations : MonoBehaviour {

	public Text bullet;
	public Transform collector,manager,gamepack;
	private int[] stats;

	public void SetFinalCanvas(){
		
		manager.SendMessage ("GetContinuePack",stats);
	}

	public void SendAirCraft(){
		gamepack.SendMessage ("SetAirCraft");
		collector.SendMessage ("SetColParent");
	}

	public void NotShibox(){
		// This message goes to the collector's parent, not to the collector.
		collector.transform.parent.SendMessage ("NotShibox");
	}

	public void NotGx2(){
		collector.SendMessage ("NotGx2");
	}

	public void BulletAttacked(int bcnt){

		bullet.text = string.Empty+bcnt;
	}

	public void GameFinished (int[] stas){
		Destroy (GetComponent ("FollowCam"));
		stats = stas;
	}

	public void GameSuccessfully(int[] stas){
		// The stats are kept here too, so a later SetFinalCanvas sends the same array.
		stats = stas;
		manager.SendMessage ("GameCompleted",stats);
	}
	
	public void ShootTrap(){
		collector.SendMessage("ShootATrap");
	}

	public void SendPaused(int[] prs){
		manager.SendMessage ("SetPause",prs); 
	}

	public void ShootEnemy(){
		collector.SendMessage("ShootAEnemy");
	}
}
