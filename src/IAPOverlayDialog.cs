/*
 * Overlay shown while an in-app purchase runs. Show reuses the live instance or opens one and
 * switches it to its Loading content. Purchase events then hide it on success or switch it to
 * Error on failure.
 */
using UnityEngine;
using ExtensionMethods;
using Core.Event;

public class IAPOverlayDialog : Dialog {
	public static IAPOverlayDialog Instance;
	public UIContentToggle toggle;

	/// <summary>
	/// Outside clicks close it except while Loading, so the purchase wait can't be dismissed.
	/// </summary>
	public override bool ClickOutsideCloses { get { return toggle.activeContentName != "Loading"; } }

	void Awake() {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		EventDispatcher.IapPurchased += onIapPurchaseSuccess;
		EventDispatcher.IapPurchaseFailed += onIapPurchaseFail;
	}

	void onIapPurchaseFail (string error) {
		toggle.Show("Error");
	}

	void onIapPurchaseSuccess (Core.IAP.IAPItem iapPurchased) {
		Hide();
	}

	void OnDestroy() {
		Instance = null;
		EventDispatcher.IapPurchased -= onIapPurchaseSuccess;
		EventDispatcher.IapPurchaseFailed -= onIapPurchaseFail;
	}

	public static IAPOverlayDialog Show() {
		IAPOverlayDialog dialog = Instance != null ? Instance : (IAPOverlayDialog)DialogManager.Instance.Show(DialogManager.Dialogs.IAPOverlayDialog);
		dialog.toggle.Show("Loading");
		return dialog;
	}
}
