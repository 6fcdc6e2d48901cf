// Stand-in for MonsterLove's StateMachine: the component that calls the current state's _Update each frame while its StateBehaviour is enabled.
using UnityEngine;

namespace MonsterLove.StateMachine
{
	public class StateMachineRunner : MonoBehaviour
	{
		internal StateBehaviour machine;

		void Update() {
			if (machine != null && machine.enabled) {
				machine.UpdateState();
			}
		}
	}
}
