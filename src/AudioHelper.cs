/*
 * Gates music and sound-effect requests behind a local config switch and the saved game options
 * before forwarding them to AudioController. Play and PlayMusic also check a shared pause flag.
 * Any failed gate makes the call return null instead of an AudioObject. PauseSound and
 * UnPauseSound set that flag and pause or resume everything already playing.
 */
using UnityEngine;
using Core.Model;

public class AudioHelper {
  /// <summary>
  /// Set by PauseSound and cleared by UnPauseSound; while it is true, Play and PlayMusic return
  /// null without starting anything.
  /// </summary>
  protected static bool isSoundPaused = false;

  public static AudioObject PlayMusicPlaylist()
  {
    if (!LocalConfig.instance.GetBool("enableMusic", true))
    {
      return null;
    }

    if (!GameDataManager.Instance.Data.GameOptions.MusicEnabled)
    {
      return null;
    }
    return AudioController.PlayMusicPlaylist();
  }

  public static AudioObject PlayMusic(string soundName)
  {
    if (isSoundPaused)
    {
      return null;
    }

    if (!LocalConfig.instance.GetBool("enableMusic", true))
    {
      return null;
    }

    if (!GameDataManager.Instance.Data.GameOptions.MusicEnabled)
    {
      return null;
    }
    return AudioController.PlayMusic(soundName);
  }

  public static AudioObject Play(string soundName) {
    return Play(soundName, 0);
  }

  public static AudioObject Play(string soundName, float delay) {
    if (isSoundPaused) {
      return null;
    }

    if (!LocalConfig.instance.GetBool("enableSound", true)) {
      return null;
    }

    if (!GameDataManager.Instance.Data.GameOptions.SoundFxEnabled) {
      return null;
    }

    // Null or empty names return null only after the three gates pass, so AudioController is never
    // asked to play a blank name.
    if (soundName == null || soundName == string.Empty) { return null; }

    return AudioController.Play(soundName, 1, delay, 0f);
  }

  public static void StopMusic()
  {
    AudioController.StopMusic();
  }

  public static void SetCategoryVolume(string categoryName, float volume) {
    AudioController.SetCategoryVolume(categoryName, volume);
  }

  /// <summary>
  /// Setting the flag blocks later Play and PlayMusic calls as well as pausing what is already
  /// playing; PlayMusicPlaylist does not read it.
  /// </summary>
  public static void PauseSound() {
    isSoundPaused = true;
    AudioController.PauseAll();
  }

  public static void UnPauseSound() {
    isSoundPaused = false;
    AudioController.UnpauseAll();
  }
}
