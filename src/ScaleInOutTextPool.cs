/*
 * Keeps a pool of ScaleInOutText objects so floating texts are reused instead of being created and
 * destroyed each time. Start preloads numToPreload instances parked off screen. GetText hands out
 * the last pooled text and records it in activeTexts; Release resets a text, parks it and puts it
 * back in the pool. totalInstanceCount counts instances held in either list and is capped by
 * maxPoolSize, which is 200 while the auto-attack power-up is active and 50 otherwise. Once that
 * cap is reached, the oldest active text is taken back for the next caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaleInOutTextPool : MonoBehaviour
{

	public int numToPreload = 50;
	private int totalInstanceCount;
	private List<ScaleInOutText> textObjPool;
	private List<ScaleInOutText> activeTexts;
	private Vector3 offscreenPosition;

	public int maxPoolSize
	{
		get
		{
			if (PowerUpManager.Instance != null && PowerUpManager.Instance.IsAutoAttackActive)
			{
				return 200;
			}
			else
			{
				return 50;
			}
		}
	}
	
	public static ScaleInOutTextPool Instance { get; protected set; }
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Twice the screen size in the negative direction parks texts well outside the view; a
		// 1080x1920 screen parks them at (-2160, -3840).
		offscreenPosition = new Vector3(-2 * Screen.width, -2 * Screen.height, 0);
		activeTexts = new List<ScaleInOutText>();
		textObjPool = new List<ScaleInOutText>(numToPreload);
		for (int i = 0; i < numToPreload; ++i)
		{
			addTextToPool();
		}
	}
	
	public void Release(ScaleInOutText text)
	{
		var outline = text.label.GetComponent<UnityEngine.UI.Outline>();
		if (outline != null)
		{
			DestroyImmediate(outline);
		}
		text.transform.localEulerAngles = new Vector3(0, 0, 0);
		activeTexts.Remove(text);
		text.GetComponent<RectTransform>().position = offscreenPosition;
		text.enabled = false;
		textObjPool.Add(text);
		
		//VERY IMPORTANT: GameCenter Plugin crashes when we destroy an object that was
		//once enabled. Ergo, we either call .SetActive(false), or, better yet, remove the
		//object entirely.
		while (textObjPool.Count > maxPoolSize)
		{
			// maxPoolSize can drop from 200 to 50 when auto-attack ends, so surplus texts are
			// destroyed from the end of the pool and totalInstanceCount is lowered to match.
			var t = textObjPool[textObjPool.Count - 1];
			textObjPool.RemoveAt(textObjPool.Count - 1);
			DestroyImmediate(t.gameObject);
			--totalInstanceCount;
		}
	}

	public ScaleInOutText GetText()
	{
		if (textObjPool.Count <= 0)
		{
			addTextToPool();
		}
		
		var t = textObjPool[textObjPool.Count - 1];
		textObjPool.RemoveAt(textObjPool.Count - 1);
		
		t.transform.position = new Vector3(-10000f, -10000f, -10000f);
		t.label.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		t.enabled = true;

		// Reset rotation to 0, could have been set in OverheadText class
		t.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
		
		activeTexts.Add(t);
		return t;
	}
	
	ScaleInOutText addTextToPool()
	{
		ScaleInOutText t = null;
		// Below the cap a new instance is created. At the cap, the first (oldest) active text is
		// released, which appends it to the end of textObjPool, so GetText's take-from-end picks
		// it up; GetText does not use the returned value.
		if (totalInstanceCount < maxPoolSize)
		{
			++totalInstanceCount;
			t = PrefabReference.GetInstance<ScaleInOutText>("UI/ScaleInOutText", this.transform);
			t.gameObject.name = "ScaleInOutText #" + totalInstanceCount;
			t.GetComponent<RectTransform>().position = offscreenPosition;
			t.enabled = false;
			textObjPool.Add(t);
		}
		else
		{
			Release(activeTexts[0]);
			t = textObjPool[0];
		}
		return t;
	}
}
