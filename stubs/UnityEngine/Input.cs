// Stand-in for the Unity engine (UnityEngine.Input): a touch screen whose taps and keys the start sets for one frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static bool touching;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool touchSupported { get { return true; } }

		public static int touchCount { get { return touching ? 1 : 0; } }

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && touching; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void SimulateTap(Vector2 screenPosition) {
			mousePosition = new Vector3(screenPosition.x, screenPosition.y, 0f);
			touching = true;
		}

		public static void SimulateKeyDown(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame() {
			touching = false;
			keysDown.Clear();
		}
	}
}
