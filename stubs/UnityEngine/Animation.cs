// Stand-in for the Unity engine (UnityEngine.Animation, PlayMode): animates nothing. There is no clip data, so it plays from
// the start (as with playAutomatically) and after each Play, until Stop.
namespace UnityEngine {
	public enum PlayMode {
		StopSameLayer = 0,
		StopAll = 4
	}

	public class Animation : Behaviour {
		string playing = "";

		public bool isPlaying { get { return playing != null; } }

		public bool Play(string animation) {
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode) {
			playing = animation;
			return true;
		}

		public void Stop(string animation) {
			if (playing == animation) {
				playing = null;
			}
		}
	}
}
