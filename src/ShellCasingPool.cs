/*
 * Keeps reusable shell casings under its own transform. Start preloads numToPreload hidden,
 * disabled instances; GetCasing takes one, creating a new one when none are left, then enables and
 * shows it; Release resets it, reparents it here, stops its animation and hides it. Both lists are
 * made in Start, so GetCasing and Release need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShellCasingPool : MonoBehaviour
{
    public static ShellCasingPool Instance { get; protected set; }

	public ShellCasing objectPrefab;

	public int numToPreload = 10;
	private int totalInstanceCount;

	private List<ShellCasing> shellCasingPool;
	private List<ShellCasing> activeShellCasings;

	private void Awake()
	{
        Instance = this;
    }

    private void Start()
	{
		activeShellCasings = new List<ShellCasing>();
		shellCasingPool = new List<ShellCasing>(numToPreload);

		for (int i = 0; i < numToPreload; i++)
		{
			addObjectToPool();
		}
	}

	public void Release(ShellCasing casing)
	{
		activeShellCasings.Remove(casing);
		// Clears the first child's anchored offset so the next use starts from the casing's own
		// position.
		casing.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		casing.GetComponent<RectTransform>().SetParent(transform, false);
		casing.enabled = false;
		casing.StopAnimation();
		casing.Hide();
		shellCasingPool.Add(casing);
	}

	public ShellCasing GetCasing()
	{
		// An empty pool gets a new casing, which is added to the list and then taken straight back
		// out below.
		if (shellCasingPool.Count <= 0)
		{
			addObjectToPool();
		}
		// Takes from the end of the list, so the most recently released casing is reused first.
		ShellCasing castedObject = shellCasingPool[shellCasingPool.Count - 1];
		shellCasingPool.RemoveAt(shellCasingPool.Count - 1);
		castedObject.enabled = true;
		castedObject.Show();
		activeShellCasings.Add(castedObject);
		return castedObject;
	}

	private ShellCasing addObjectToPool()
	{
		ShellCasing castedObject = null;
		totalInstanceCount++;

		castedObject = PrefabHelper.AddChild(objectPrefab, transform);
		castedObject.pool = this;
		// totalInstanceCount only grows, so casings are named by creation order and a number is
		// never reused.
		castedObject.gameObject.name = "Casing #" + totalInstanceCount;
		castedObject.enabled = false;
		castedObject.Hide();
		shellCasingPool.Add(castedObject);
		return castedObject;
	}
}
