using UnityEngine;

/// <summary>
/// Removes its object after 65 frames.
/// </summary>
public class FirengDown : MonoBehaviour {
	int timer;
	// Update is called once per frame
	void Update () {
		timer++;
		if (timer>64) {
			Destroy(gameObject);
		}

	}
}
