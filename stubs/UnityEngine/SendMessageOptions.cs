// Stand-in for the Unity engine (UnityEngine.SendMessageOptions): whether SendMessage requires a receiver.
namespace UnityEngine {
	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}
}
