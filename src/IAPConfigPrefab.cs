/*
 * Keeps the in-app purchase item list on a prefab, looked up from "Data/IAPConfig" on every
 * Instance read.
 */
using UnityEngine;
using System.Collections.Generic;

using Core.IAP;

public class IAPConfigPrefab : MonoBehaviour {

	public List<IAPItem> Items;

	/**
	 * Easy accessor.
	 */
	public static IAPConfigPrefab Instance
	{
		get {
			return PrefabReference.GetReference<IAPConfigPrefab>("Data/IAPConfig");
		}
	}
}
