// Stand-in for MonsterLove's StateMachine (StateBehaviour): a small state machine that calls the subclass's <State>_Enter, <State>_Update and <State>_Exit methods, found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine
{
	public class StateBehaviour : MonoBehaviour
	{
		private Dictionary<string, Delegate> stateMethods;
		private Enum currentState;
		private float timeEnteredState;
		private Coroutine enterRoutine;
		private bool changing;
		private Enum pendingState;

		public float timeInCurrentState {
			get { return Time.time - timeEnteredState; }
		}

		/// <summary>
		/// Finds the state methods of T's states and adds the runner that calls _Update each frame
		/// (subclasses declare their own Update).
		/// </summary>
		public void Initialize<T>() {
			stateMethods = new Dictionary<string, Delegate>();
			foreach (string state in Enum.GetNames(typeof(T))) {
				foreach (string suffix in new string[] { "_Enter", "_Update", "_Exit" }) {
					MethodInfo method = GetType().GetMethod(state + suffix, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (method != null) {
						Type delegateType = method.ReturnType == typeof(IEnumerator) ? typeof(Func<IEnumerator>) : typeof(Action);
						stateMethods[state + suffix] = Delegate.CreateDelegate(delegateType, this, method);
					}
				}
			}

			StateMachineRunner runner = GetComponent<StateMachineRunner>();
			if (runner == null) {
				runner = gameObject.AddComponent<StateMachineRunner>();
			}
			runner.machine = this;
		}

		/// <summary>
		/// A change asked for while a state is being left or entered is made on the next frame, after
		/// the engine has run the rest of this one (callers chain states from their _Enter).
		/// </summary>
		public void ChangeState(Enum newState) {
			if (changing) {
				pendingState = newState;
				return;
			}
			changing = true;
			pendingState = null;
			try {
				if (enterRoutine != null) {
					StopCoroutine(enterRoutine);
					enterRoutine = null;
				}
				if (currentState != null) {
					callStateMethod(currentState, "_Exit");
				}

				currentState = newState;
				timeEnteredState = Time.time;

				IEnumerator routine = callStateMethod(newState, "_Enter");
				if (routine != null) {
					enterRoutine = StartCoroutine(routine);
				}
			} finally {
				changing = false;
			}
		}

		internal void UpdateState() {
			if (pendingState != null) {
				ChangeState(pendingState);
			}
			if (currentState != null) {
				callStateMethod(currentState, "_Update");
			}
		}

		private IEnumerator callStateMethod(Enum state, string suffix) {
			Delegate method;
			if (!stateMethods.TryGetValue(state.ToString() + suffix, out method)) {
				return null;
			}
			Func<IEnumerator> routine = method as Func<IEnumerator>;
			if (routine != null) {
				return routine();
			}
			((Action)method)();
			return null;
		}
	}
}
