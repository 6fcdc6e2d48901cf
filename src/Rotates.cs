using UnityEngine;

/// <summary>
/// Spins its object by rotation degrees per second.
/// </summary>
public class Rotates : MonoBehaviour {

	public Vector3 rotation;

	void Update() {
		transform.Rotate(rotation * Time.deltaTime);
	}
}
