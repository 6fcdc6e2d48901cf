// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): a game script; the Engine calls its messages and runs its coroutines.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started, startQueued, listed;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy || !gameObject.InScene) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, co => co == routine); }
	}
}
