using UnityEngine;

/// <summary>
/// Reads horizontal scroll without using it.
/// </summary>
public class ManuelMove : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		float scLength = Input.mouseScrollDelta.x;
		}
}
