using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a sprite sequence on its Image once, forwards or backwards, and holds the last frame.
/// </summary>
public class UIImageAnimation : MonoBehaviour {

	public Sprite[] frames;
	public float framesPerSecond = 24f;

	public bool isPlaying { get; private set; }

	Image image;
	bool reversed;
	float t;

	void Awake() {
		image = GetComponent<Image>();
	}

	public void Play() {
		reversed = false;
		t = 0;
		isPlaying = true;
	}

	public void PlayReversed() {
		Play();
		reversed = true;
	}

	void Update() {
		if (!isPlaying) {
			return;
		}
		t += Time.deltaTime;
		int frame = Mathf.Min(Mathf.FloorToInt(t * framesPerSecond), frames.Length - 1);
		if (frames.Length > 0) {
			image.sprite = frames[reversed ? frames.Length - 1 - frame : frame];
		}
		isPlaying = frame < frames.Length - 1;
	}
}
