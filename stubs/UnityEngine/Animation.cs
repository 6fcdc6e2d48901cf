// Stand-in for the Unity engine (UnityEngine.Animation, PlayMode): animates nothing. There is no clip data, so it plays from
// the start (as with playAutomatically) and after each Play, until Stop.
namespace UnityEngine {
	public enum PlayMode {
		StopAll
	}

	public class Animation : Behaviour {
		string playing = "";

		public bool isPlaying { get { return playing != null; } }

		public void Play(string animation) {
			playing = animation;
		}

		public void Play(string animation, PlayMode mode) {
			playing = animation;
		}

		public void Stop(string animation) {
			if (playing == animation) {
				playing = null;
			}
		}
	}
}
