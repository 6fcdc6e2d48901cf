using UnityEngine;

/// <summary>
/// Shakes its object's local position with Perlin noise, fading out over duration, then puts it
/// back. A shake started during another keeps the first one's rest position.
/// </summary>
public class PerlinShake : MonoBehaviour {

	public float magnitude = 10f;
	public float duration = 0.4f;
	public float speed = 7f;
	public bool removeAfterShake;

	Vector3 restPosition;
	bool isShaking;
	float elapsed;
	float seed;

	/// <summary>
	/// Reuses a shake already on the object, so shakes never stack.
	/// </summary>
	public static PerlinShake AddTo(GameObject go) {
		PerlinShake shake = go.GetComponent<PerlinShake>();
		if (shake == null) {
			shake = go.AddComponent<PerlinShake>();
		}
		return shake;
	}

	public void PlayShake() {
		if (!isShaking) {
			restPosition = transform.localPosition;
		}
		isShaking = true;
		elapsed = 0;
		seed = Random.Range(0f, 100f);
	}

	void Update() {
		if (!isShaking) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			transform.localPosition = restPosition;
			isShaking = false;
			if (removeAfterShake) {
				Destroy(this);
			}
			return;
		}

		float fade = 1f - elapsed / duration;
		float x = (Mathf.PerlinNoise(seed + elapsed * speed, 0f) * 2f - 1f) * magnitude * fade;
		float y = (Mathf.PerlinNoise(0f, seed + elapsed * speed) * 2f - 1f) * magnitude * fade;
		transform.localPosition = restPosition + new Vector3(x, y, 0);
	}
}
