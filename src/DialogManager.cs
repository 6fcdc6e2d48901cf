/*
 * Keeps one manager that opens and closes every dialog in the game by enum id, mapping each id to
 * a prefab set in the inspector. Start pre-instantiates dialogs whose prefab is pooled and parks
 * them at a far-off position. Show either reuses that instance or instantiates a new one, moves it
 * to the local origin and marks it showing. Hide closes the last showing child, parking pooled
 * dialogs and destroying the others. A shared DialogScreenBlock sits behind the dialogs; it is
 * created on the first Show that needs an overlay and faded out once no showing dialog needs one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour {
	public AnimationCurve showDialogScaleCurve;
	public DialogScreenBlock ScreenBlockPrefab;
	public CashInDialog CashInDialogPrefab;
	public ItemInfoTooltip ItemInfoPanel;
	public BoostInfoPanel BoostInfoPanel;
	public SettingsDialog SettingsPanel;
	public BusinessInfoPanel BusinessInfoPrefab;
	public IAPOverlayDialog IAPOverlayDialogPrefab;
	public PushNotificationPromptDialog PushNotificationPromptPrefab;
	public WatchAdForAmmoDialog WatchAdForAmmoDialogPrefab;
	public WatchAdForGemsDialog WatchAdForGemsDialogPrefab;
	public WatchAdForCashDialog WatchAdForCashDialogPrefab;
	public WatchAdFor2xIdleDialog WatchAdFor2xIdleDialogPrefab;
	public AchievementsDialog AchievementsDialogPrefab;
	public NeedMoreGemsDialog NeedMoreGemsDialogPrefab;
	public GenericMessageDialog GenericMessageDialog;
	public PurchaseCashTooltip PurchaseCashTooltipPrefab;
	public ExitAppDialog ExitAppDialog;
	public StatsDialog StatsDialog;
	public ForceUpgradeDialog ForceUpgradeDialogPrefab;
	public BusinessInfoTooltip BusinessInfoTooltip;
	public AttributionDialog AttributionDialog;
	public PromptForReviewDialog PromptForReviewDialog;
	public NextPurchaseSaleInfo NextPurchaseSaleInfo;
	public SkillPointsDialog SkillPointsDialog;

	/// <summary>
	/// Filled in Start with one instance per pooled dialog id; Show and Hide reuse these instead of
	/// instantiating and destroying them.
	/// </summary>
	Dictionary<Dialogs, Dialog> pooledDialogInstances = new Dictionary<Dialogs, Dialog> ();
	/// <summary>
	/// Pooled dialogs are never deactivated here; hiding moves them to this world position so they
	/// stay out of view.
	/// </summary>
	Vector3 offscreenPosition = new Vector3 (-10000, 10000, 0);

	/// <summary>
	/// Each value needs a case in PrefabFromId, because Start iterates every value and looks up its
	/// prefab.
	/// </summary>
	public enum Dialogs {
		CashInDialog,
		ItemInfo,
		BoostInfo,
		Settings,
		BusinessInfo,
		IAPOverlayDialog,
		WatchAdForAmmo,
		WatchAdForGems,
		WatchAdForCash,
		WatchAdFor2xIdle,
		PushNotificationPrompt,
		AchievementsDialog,
		NeedMoreGemsDialog,
		GenericMessageDialog,
		PurchaseCashTooltip,
		BusinessInfoTooltip,
		StatsDialog,
		ForceUpgrade,
		AttributionDialog,
		ExitAppDialog,
		PromptForReviewDialog,
		NextPurchaseSaleInfo,
		SkillPointsDialog,
	}

	public static DialogManager Instance { get; protected set; }

	void Awake() {
		// Assigned in Awake so other components can reach the manager from their own Start.
		Instance = this;
	}

	void Start() {
		// create pool of dialogs hidden off screen that we will only enable/disable
		Dialogs[] values = (Dialogs[])Enum.GetValues (typeof(Dialogs));
		foreach (Dialogs d in values) {
			var prefab = PrefabFromId (d);
			// Only prefabs flagged isPooled get an instance here; the rest are instantiated on
			// each Show. Because this runs in Start, a Show that comes earlier finds no pooled
			// entry and instantiates a fresh copy.
			if (prefab.isPooled) {
				var instance = prefab.AddChild<Dialog> (transform);
				instance.transform.position = offscreenPosition;
				instance.isShowing = false;
				pooledDialogInstances[d] = instance;
			}
		}
	}

	public Dialog FirstActiveDialog {
		get {
			// Passing true includes inactive children. The first showing dialog in hierarchy order
			// is returned, or null when nothing is showing.
			var children = GetComponentsInChildren<Dialog> (true);
			foreach (var child in children) {
				if (child.isShowing) {
					return child;
				}
			}
			return null;
		}
	}

	public Dialog LastActiveDialog {
		get {
			// Same scan as FirstActiveDialog, but it keeps overwriting, so the result is the
			// showing dialog latest in hierarchy order, which Hide treats as the one on top.
			var children = GetComponentsInChildren<Dialog> (true);
			Dialog lastActive = null;
			foreach (var child in children) {
				if (child.isShowing) {
					lastActive = child;
				}
			}
			return lastActive;
		}
	}

	public Dialog Show(Dialogs dialogId) {
		var prefab = PrefabFromId (dialogId);

		// The search includes inactive objects, so a block created earlier and since faded out is
		// found and reused as it is rather than created again.
		var screenBlockInstance = transform.GetComponentInChildren<DialogScreenBlock> (true);
		if (prefab.UseScreenOverlay && screenBlockInstance == null) {
			// Created only when this dialog wants an overlay and no block exists yet; its alpha
			// comes from the prefab that first needed it.
			screenBlockInstance = ScreenBlockPrefab.AddChild<DialogScreenBlock> (transform);
			screenBlockInstance.fadeInAlpha = prefab.screenBlockAlpha;
			// As the first sibling, the block stays behind every dialog already under this
			// transform.
			screenBlockInstance.transform.SetAsFirstSibling ();
			screenBlockInstance.FadeIn ();
		}

		Dialog instance = null;
		// A pooled entry exists only after Start has run; otherwise, or for a non-pooled prefab, a
		// new copy is instantiated below.
		if (prefab.isPooled && pooledDialogInstances.ContainsKey (dialogId)) {
			instance = pooledDialogInstances[dialogId];
		}
		if (instance == null) {
			instance = prefab.AddChild<Dialog> (transform);
		}

		if (instance.UseShowAnimation) {
			DialogScaleAnimation.Animate (instance.gameObject);
		}

		// The local origin under the manager, which also brings a pooled instance back from
		// offscreenPosition.
		instance.transform.localPosition = Vector3.zero;
		instance.isShowing = true;
		// Any component on the dialog with a DialogShown method is notified; DontRequireReceiver
		// avoids an error when none has one.
		instance.SendMessage ("DialogShown", SendMessageOptions.DontRequireReceiver);
		// Renamed to the enum id so new copies and pooled ones carry the same name.
		instance.name = dialogId.ToString ();

		AudioHelper.Play ("open_dialog");

		return instance;
	}

	public void Hide() {
		// Each call closes only the topmost showing dialog; HideAll repeats this until none
		// remain.
		var instance = LastActiveDialog;
		if (instance != null) {
			if (instance.isPooled) {
				instance.isShowing = false;
				instance.transform.position = offscreenPosition;
				instance.SendMessage ("DialogHidden", SendMessageOptions.DontRequireReceiver);
			} else {
				// Immediate destruction removes the dialog before the scan below, which checks
				// isShowing. A closing dialog therefore does not keep the overlay up, and HideAll
				// finds the next dialog on its next check.
				DestroyImmediate (instance.gameObject);
			}
		}

		var screenBlockInstance = transform.GetComponentInChildren<DialogScreenBlock> (true);
		if (screenBlockInstance != null) {
			// The overlay fades only when no remaining showing dialog asks for it. Closing one
			// overlay dialog while another is still showing leaves the block up.
			if (!Array.Exists (GetComponentsInChildren<Dialog> (true), d => d.isShowing && d.UseScreenOverlay)) {
				screenBlockInstance.FadeOut ();
			}

		}

	}

	public void HideAll() {
		// Ends only when LastActiveDialog is null, which relies on each Hide call taking one
		// showing dialog out of the scan.
		while (LastActiveDialog != null) {
			Hide ();
		}
	}

	/// <summary>
	/// Maps an id to its inspector field; an unmapped id logs an error and returns null.
	/// </summary>
	public Dialog PrefabFromId(Dialogs d) {
		switch (d) {
		case Dialogs.ItemInfo:
			return ItemInfoPanel;
		case Dialogs.BoostInfo:
			return BoostInfoPanel;
		case Dialogs.CashInDialog:
			return CashInDialogPrefab;
		case Dialogs.Settings:
			return SettingsPanel;
		case Dialogs.BusinessInfo:
			return BusinessInfoPrefab;
		case Dialogs.IAPOverlayDialog:
			return IAPOverlayDialogPrefab;
		case Dialogs.PushNotificationPrompt:
			return PushNotificationPromptPrefab;
		case Dialogs.AchievementsDialog:
			return AchievementsDialogPrefab;
		case Dialogs.NeedMoreGemsDialog:
			return NeedMoreGemsDialogPrefab;
		case Dialogs.WatchAdForAmmo:
			return WatchAdForAmmoDialogPrefab;
		case Dialogs.WatchAdForCash:
			return WatchAdForCashDialogPrefab;
		case Dialogs.WatchAdFor2xIdle:
			return WatchAdFor2xIdleDialogPrefab;
		case Dialogs.WatchAdForGems:
			return WatchAdForGemsDialogPrefab;
		case Dialogs.GenericMessageDialog:
			return GenericMessageDialog;
		case Dialogs.PurchaseCashTooltip:
			return PurchaseCashTooltipPrefab;
		case Dialogs.ExitAppDialog:
			return ExitAppDialog;
		case Dialogs.PromptForReviewDialog:
			return PromptForReviewDialog;
		case Dialogs.NextPurchaseSaleInfo:
			return NextPurchaseSaleInfo;
		case Dialogs.SkillPointsDialog:
			return SkillPointsDialog;
		case Dialogs.StatsDialog:
			return StatsDialog;
		case Dialogs.ForceUpgrade:
			return ForceUpgradeDialogPrefab;
		case Dialogs.BusinessInfoTooltip:
			return BusinessInfoTooltip;
		case Dialogs.AttributionDialog:
			return AttributionDialog;
		default:
			Debug.LogError ("Need reference to prefab for dialog: " + d.ToString ());
			break;
		}
		return null;
	}
}
