// Stand-in for the Unity engine (UnityEngine.WaitForSeconds): a coroutine waits this much scaled game time.
namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
