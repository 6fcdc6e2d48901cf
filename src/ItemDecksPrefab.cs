/*
 * Gives the ItemDeck list of the object loaded by PrefabReference.GetReference from
 * "Data/ItemDecks", fetched on the first Instance read and cached after that.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class ItemDecksPrefab : MonoBehaviour {

	public List<ItemDeck> Decks;

	protected static ItemDecksPrefab _instance = null;

	public static ItemDecksPrefab Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<ItemDecksPrefab>("Data/ItemDecks");
			}

			return _instance;
		}
	}

}
