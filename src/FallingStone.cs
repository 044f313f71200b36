using UnityEngine;

/// <summary>
/// A stone that hangs until StoneFall turns its Rigidbody's gravity on.
/// </summary>
public class FallingStone : MonoBehaviour {

	public void StoneFall () {
		rigidbody.useGravity=true;
	}
}
