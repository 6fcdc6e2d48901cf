// Stand-in for the Unity engine (UnityEngine.Application): an Android player whose save folder is $GAME_DATA_DIR, else ./save.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static bool runInBackground;

		public static string persistentDataPath {
			get {
				var dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "save");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string version { get { return "1.0"; } }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}
	}
}
