// Stand-in for the Unity engine (UnityEngine.Time): a fixed 1/30 s frame times timeScale; nothing waits in real time.
namespace UnityEngine {
	public static class Time {
		internal const float FrameTime = 1f / 30f;
		internal static double now, unscaledNow, levelLoadedAt;

		public static float timeScale = 1f;

		public static int frameCount { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float time { get { return (float)now; } }

		public static float unscaledTime { get { return (float)unscaledNow; } }

		public static float smoothDeltaTime { get { return deltaTime; } }

		public static float timeSinceLevelLoad { get { return (float)(now - levelLoadedAt); } }

		internal static void Advance() {
			frameCount++;
			deltaTime = FrameTime * timeScale;
			now += deltaTime;
			unscaledNow += FrameTime;
		}

		/// <summary>A relaunch in the same process (a test's): the unscaled clock, which the game's wall clock runs on, goes on.</summary>
		internal static void Reset() {
			now = levelLoadedAt = 0;
			frameCount = 0;
			deltaTime = FrameTime;
			timeScale = 1f;
		}
	}
}
