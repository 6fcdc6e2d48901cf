// Stand-in for the Unity engine (UnityEngine.Animator): animates nothing; a trigger moves it to the state of that name.
namespace UnityEngine {
	public class Animator : Behaviour {
		int stateHash;

		public static int StringToHash(string name) {
			uint h = 2166136261;
			foreach (char c in name) {
				h = (h ^ c) * 16777619;
			}
			return (int)h;
		}

		public void SetTrigger(string name) {
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id) {
			stateHash = id;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { shortNameHash = stateHash };
		}
	}

	public struct AnimatorStateInfo {
		public int shortNameHash;

		public bool IsName(string name) {
			return Animator.StringToHash(name) == shortNameHash;
		}
	}
}
