/*
 * Music on/off button whose ghostbuster image shows while music is off, rechecked every frame so
 * changes made elsewhere appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggleUI : MonoBehaviour {
	public Image ghostbuster;

	void Start() {
		Refresh();
	}

	void Update() {
		Refresh();
	}

	void Refresh() {
		ghostbuster.enabled = !GameDataManager.Instance.Data.GameOptions.MusicEnabled;
	}

	public void ToggleMusic() {
		GameDataManager.Instance.Data.GameOptions.MusicEnabled = !GameDataManager.Instance.Data.GameOptions.MusicEnabled;
	}
}
