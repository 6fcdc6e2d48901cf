using UnityEngine;

public class GameCenterSettings : MonoBehaviour {

	void Awake() {
		#if UNITY_ANDROID
		DestroyImmediate(gameObject);
		#endif
	}

	public void OnGameCenterButtonClicked() {
	}

	public void OnResetAchievementsClicked() {
	}
}
