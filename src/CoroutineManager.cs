using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed actions on a runner object created in the current scene on first use, so
/// pending actions are dropped when the scene is unloaded.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
	static CoroutineManager runner;

	static CoroutineManager Runner {
		get {
			if (runner == null) {
				runner = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
			}
			return runner;
		}
	}

	/// <summary>
	/// Runs the action after that many seconds of scaled game time.
	/// </summary>
	public static void DoLater(Action action, float seconds)
	{
		Runner.StartCoroutine(RunLater(action, new WaitForSeconds(seconds)));
	}

	public static void DoNextFrame(Action action)
	{
		Runner.StartCoroutine(RunLater(action, null));
	}

	static IEnumerator RunLater(Action action, object wait)
	{
		yield return wait;
		action();
	}
}
