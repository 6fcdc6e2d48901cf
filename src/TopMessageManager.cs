using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Banner at the top of the screen. Messages (rich text) are shown one after another, each for
/// messageDuration seconds.
/// </summary>
public class TopMessageManager : MonoBehaviour {
	public static TopMessageManager Instance { get; protected set; }

	public Text messageLabel;
	public float messageDuration = 2.5f;

	Queue<string> queuedMessages = new Queue<string>();
	float timeLeft;

	void Awake() {
		Instance = this;
		showNext();
	}

	public static void ShowMessage(string richText) {
		Instance.queuedMessages.Enqueue(richText);
		if (Instance.timeLeft <= 0) {
			Instance.showNext();
		}
	}

	void Update() {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				showNext();
			}
		}
	}

	void showNext() {
		bool hasMessage = queuedMessages.Count > 0;
		messageLabel.text = hasMessage ? queuedMessages.Dequeue() : "";
		messageLabel.enabled = hasMessage;
		timeLeft = hasMessage ? messageDuration : 0;
	}
}
