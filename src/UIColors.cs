/*
 * Gives one UIColors, fetched by PrefabReference on the first Instance read and cached. The
 * initialisers below are only the script's defaults, and values serialized on that object replace
 * them.
 */
using UnityEngine;

/// <summary>
/// The UI's shared colours, kept on the prefab at Resources "Data/UIColors".
/// </summary>
public class UIColors : MonoBehaviour {
	public Color ErrorMessageColor = new Color(1f, 0.2f, 0.2f);
	public Color CashMessageColor = new Color(0f, 1f, 0.086f);
	public Color WeaponCraftButtonWhenCraftReady = new Color(0.2f, 0.8f, 0.2f);
	public Color WeaponCraftButtonWhenCraftNotReady = new Color(0.5f, 0.5f, 0.5f);
	public Color WeaponCraftButtonWhenCraftNotReadyButItemOwned = new Color(0.9f, 0.6f, 0.1f);

	private static UIColors _instance = null;
	public static UIColors Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<UIColors>("Data/UIColors");
			}
			return _instance;
		}
	}
}
