/*
 * Sound toggle that re-reads the saved SoundFxEnabled option every frame; when sound is off it
 * shows the ghostbuster image and "Sound: Off".
 */
using UnityEngine;
using UnityEngine.UI;

public class SfxToggleUI : MonoBehaviour
{
	public Image ghostbuster;
	public Text label;
	
	void Start()
	{
		Refresh();
	}
	
	void Update()
	{
		Refresh();
	}
	
	void Refresh()
	{
		if (GameDataManager.Instance.Data.GameOptions.SoundFxEnabled)
		{
			ghostbuster.enabled = false;
			label.text = "Sound: On";
		}
		else
		{
			ghostbuster.enabled = true;
			label.text = "Sound: Off";
		}
	}
	
	public void ToggleSfx()
	{
		if (GameDataManager.Instance.Data.GameOptions.SoundFxEnabled)
		{
			AudioHelper.PauseSound();
		}
		else if (!GameDataManager.Instance.Data.GameOptions.SoundFxEnabled)
		{
			AudioHelper.UnPauseSound();
		}
		
		// The sound and music options are each inverted on their own rather than set to one shared
		// value. The music playlist is started only when music ends up enabled.
		GameDataManager.Instance.Data.GameOptions.SoundFxEnabled = !GameDataManager.Instance.Data.GameOptions.SoundFxEnabled;
		
		GameDataManager.Instance.Data.GameOptions.MusicEnabled = !GameDataManager.Instance.Data.GameOptions.MusicEnabled;
		
		if (GameDataManager.Instance.Data.GameOptions.MusicEnabled)
		{
			AudioHelper.PlayMusicPlaylist();
		}
	}
}
