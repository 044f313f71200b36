/*
 * Flies a projectile forward at 3072 units per second and destroys it on the ninth frame. Each
 * frame a 400-unit raycast ahead, as well as trigger contact, looks for a "trap"-tagged object. A
 * hit tells the camera ShootTrap, spawns "gifts/fireng" at the trap, destroys the projectile and
 * deactivates the trap.
 */
using UnityEngine;

public class FusionGo : MonoBehaviour {
	int time;
	void Update() {
		time++;
		RaycastHit hit;
		// Looking ahead catches traps that the large per-frame move could pass without a trigger
		// contact.
		if (Physics.Raycast(transform.position , transform.forward, out hit, 400)) {
			if (hit.transform.tag.Equals("trap")){
				Camera.main.SendMessage("ShootTrap");
				GameObject exgift=(GameObject)Instantiate(Resources.Load("gifts/fireng"));
				exgift.transform.position=hit.transform.position;
				Destroy(gameObject);
				hit.transform.gameObject.SetActive(false);
			}
		} 
		if (time>8) {
			Destroy(gameObject);
		}
		transform.Translate(Vector3.forward*Time.deltaTime*3*1024);
	}
	void OnTriggerEnter(Collider other) {
		if (other.transform.tag.Equals("trap")){
			Camera.main.SendMessage("ShootTrap");
			GameObject exgift=(GameObject)Instantiate(Resources.Load("gifts/fireng"));
			exgift.transform.position=other.transform.position;

			Destroy(gameObject);

			other.gameObject.SetActive(false);
		}
	}
}
