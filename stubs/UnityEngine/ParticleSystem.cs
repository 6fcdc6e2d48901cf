// Stand-in for the Unity engine (UnityEngine.ParticleSystem): keeps whether it plays, emits nothing.
namespace UnityEngine {
	public class ParticleSystem : Component {
		public float duration = 5f;
		bool playing;

		public struct Particle {
		}

		public bool isPlaying { get { return playing; } }

		public void Play() { Play(true); }
		public void Stop() { Stop(true); }

		public void Play(bool withChildren) {
			foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) {
				p.playing = true;
			}
		}

		public void Stop(bool withChildren) {
			foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) {
				p.playing = false;
			}
		}

		/// <summary>
		/// Does nothing here, while Unity replaces the system's live particles with the given
		/// array.
		/// </summary>
		public void SetParticles(Particle[] particles, int size) {
		}
	}
}
