// Stand-in for the Unity engine (UnityEngine.KeyCode): keys the game reads (Escape is the Android back key).
namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}
}
