// Stand-in for the Unity engine (UnityEngine.Coroutine): a running IEnumerator of a MonoBehaviour, stepped by the Engine each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		double resumeAt;
		int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Due() {
			if (done || yieldFrame >= Time.frameCount)
				return false;
			if (waitingFor is Coroutine other)
				return other.done;
			if (waitingFor is WaitForSeconds)
				return Time.now >= resumeAt - 1e-6;
			// Any yielded value except a Coroutine or WaitForSeconds resumes next frame; Unity
			// times WaitForEndOfFrame and WaitForFixedUpdate differently.
			return true;
		}

		internal void Step() {
			while (!done) {
				var top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					done = true;
					return;
				}
				if (done)
					return;
				if (!more) {
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				var current = top.Current;
				if (current is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				if (current is Coroutine other && other.done)
					continue;
				waitingFor = current;
				yieldFrame = Time.frameCount;
				if (current is WaitForSeconds w)
					resumeAt = Time.now + w.seconds;
				return;
			}
		}
	}
}
