// Stand-in for the Audio Toolkit (ClockStone): no sound is made; it keeps what plays (the last sound of each id, and the music), category volumes and whether all is paused.
using System.Collections.Generic;

public class AudioController
{
	public static readonly Dictionary<string, AudioObject> Playing = new Dictionary<string, AudioObject>();
	public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();
	public static AudioObject Music { get; private set; }
	public static bool IsPaused { get; private set; }

	public static AudioObject Play(string audioID, float volume, float delay, float startTime) {
		AudioObject sound = new AudioObject(audioID);
		Playing[audioID] = sound;
		return sound;
	}

	public static AudioObject PlayMusic(string audioID) {
		Music = new AudioObject(audioID);
		return Music;
	}

	/// <summary>
	/// No playlist is configured here, so the music handle is named for the playlist itself.
	/// </summary>
	public static AudioObject PlayMusicPlaylist() {
		return PlayMusic("musicPlaylist");
	}

	public static void StopMusic() {
		Music = null;
	}

	public static void SetCategoryVolume(string category, float volume) {
		CategoryVolumes[category] = volume;
	}

	public static void PauseAll() {
		IsPaused = true;
	}

	public static void UnpauseAll() {
		IsPaused = false;
	}

	internal static void Stop(AudioObject sound) {
		if (Music == sound) {
			Music = null;
		} else if (Playing.ContainsKey(sound.audioID) && Playing[sound.audioID] == sound) {
			Playing.Remove(sound.audioID);
		}
	}
}
