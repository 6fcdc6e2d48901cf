/*
 * Starts the music playlist once at startup, only if music is enabled.
 */
using UnityEngine;

public class AudioInitManager : MonoBehaviour
{
	void Start () {
		//start play the music if it's enabled in the game options
		if(Core.Model.GameDataQuery.Data.GameOptions.MusicEnabled) {
			AudioHelper.PlayMusicPlaylist();
		}
	}
}
