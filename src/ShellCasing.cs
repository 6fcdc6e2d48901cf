/*
 * A pooled shell casing that plays a drop animation and hides or shows its widgets. isHidden makes
 * Hide and Show act only when the state changes, and Release hands the casing back to the pool
 * that created it.
 */
using UnityEngine;

public class ShellCasing : MonoBehaviour
{
	public ShellCasingPool pool;

	private bool isHidden;

	public void Release()
	{
		pool.Release(this);
	}

	public void PlayDrop()
	{
		GetComponent<Animation>().enabled = true;
		GetComponent<Animation>().Play("ShellCasingDrop", PlayMode.StopAll);
	}

	public void StopAnimation()
	{
		GetComponent<Animation>().Stop("ShellCasingDrop");
		GetComponent<Animation>().enabled = false;
	}

	public void Hide()
	{
		if (!isHidden)
		{
			Rendering.SetActiveWidgets(transform, false);
			isHidden = true;
		}
	}

	public void Show()
	{
		if (isHidden)
		{
			Rendering.SetActiveWidgets(transform, true);
			isHidden = false;
		}
	}
}
