using UnityEngine;

/// <summary>
/// Destroys its GameObject delay seconds after Start.
/// </summary>
public class DestroyAfterDelay : MonoBehaviour {
	public float delay;

	void Start() {
		Destroy(gameObject, delay);
	}
}
