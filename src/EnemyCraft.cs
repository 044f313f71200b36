using UnityEngine;

/// <summary>
/// Chases the follow target at 256 units per second and jumps back to its start spot once within
/// 128 units.
/// </summary>
public class EnemyCraft : MonoBehaviour {
	public Transform follow; 

	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (0, 5, 0);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, follow.position, Time.deltaTime*256); 
		
		if (Vector3.Distance (transform.position, follow.position)<128) {
			// Reset uses local position while the chase uses world position.
			transform.localPosition=new Vector3(0,5,0);
		}

	}
	

}
