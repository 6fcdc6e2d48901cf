using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
		RestoreStatics();
		Program.RegisterScenes();
		SceneManager.LoadScene("Main");
		Engine.RunFrame();
	}

	static Dictionary<FieldInfo, object> freshStatics;

	/// <summary>
	/// The game's statics as a new process of the app has them (the engine stand-in resets its own).
	/// </summary>
	static void RestoreStatics() {
		if (freshStatics == null) {
			var types = typeof(GameDataManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !(t.Namespace ?? "").StartsWith("UnityEngine"));
			freshStatics = new Dictionary<FieldInfo, object>();
			foreach (var type in types) {
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsLiteral && !field.IsInitOnly) {
						freshStatics[field] = Copy(field.GetValue(null));
					}
				}
			}
		}
		foreach (var pair in freshStatics) {
			pair.Key.SetValue(null, Copy(pair.Value));
		}
	}

	static object Copy(object value) {
		return value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;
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
