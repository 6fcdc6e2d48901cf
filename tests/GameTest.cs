using System;
using System.IO;
using Core.Model;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each test plays the game as the start does, on a fresh save folder: the "Main" scene is built by
/// the start's own builder.
/// </summary>
public abstract class GameTest : IDisposable {

	protected readonly string saveDir;

	protected GameTest() {
		saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
		Launch();
	}

	/// <summary>Starts the game again in the same save folder, as a player reopening the app.</summary>
	protected void Launch() {
		Engine.Reset();
		Program.RegisterScenes();
		SceneManager.LoadScene("Main");
		Engine.RunFrame();
	}

	protected static GameData Data {
		get { return GameDataManager.Instance.Data; }
	}

	protected static void Wait(float seconds) {
		Engine.RunFor(seconds);
	}

	protected static void Send(string target, string method, string arg = null) {
		Program.Command("send " + target + " " + method + (arg == null ? "" : " " + arg));
	}

	protected static string Screen() {
		return Program.Screen();
	}

	public void Dispose() {
		Engine.Reset();
		try {
			Directory.Delete(saveDir, true);
		} catch (IOException) {
		}
	}
}
