using UnityEngine;

/// <summary>
/// Smoke puff at a point; it removes itself after duration seconds.
/// </summary>
public class PoofAnimation : MonoBehaviour {
	public float duration = 0.5f;

	/// <summary>
	/// Without a parent the puff goes under the floating-text root, since crates poof and then
	/// destroy themselves.
	/// </summary>
	public static PoofAnimation Create(Vector3 worldPos, Transform parent = null) {
		var poof = PrefabReference.GetInstance<PoofAnimation>("Animation/Poof", parent != null ? parent : TaggedObjects.FadingTextRoot);
		poof.transform.position = worldPos;
		return poof;
	}

	void Start() {
		Destroy(gameObject, duration);
	}
}
