/*
 * Row for one business in the businesses panel: it shows name, level, purchase and upgrade cost,
 * earnings text, icon and timer fill, plus either a buy or an upgrade button. Refresh looks up the
 * Business model by businessId on every call. It runs from Start, every frame while the
 * "Businesses" panel is active, and after an upgrade purchase that targets this business. Most
 * labels are rewritten only when a cached last value differs, and the -1 starting values force the
 * first write. Buy and upgrade clicks pass a tutorial check, call the model, then Refresh and
 * queue level-up messages that play one at a time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using Core.Event;
using Core.Model;

public class BusinessListItem : MonoBehaviour {
	
	/// <summary>
	/// Looked up through BusinessFactory.ById at the start of every Refresh; BusinessesList sets it
	/// before calling Refresh.
	/// </summary>
	public string businessId;
	
	public Text titleText;
	public Text levelText;
	public Text costText;
	public Text earnsDescriptionText;

	public Text upgradeCostText;
	
	public Image iconImage;
	
	public Button upgradeButton;
	public Button buyButton;
	
	//Timer progress bars, normalized 0 through 1
	public Image timerProgress;
	
	//cache this stringbuilder since its reused, to avoid garbage collection on allocation
	StringBuilder earnsTextStringBuilder = new StringBuilder(25);
	
	/// <summary>
	/// Switched between content named "Upgrade" and "Buy"; Refresh calls Show only when the active
	/// content name differs, so it is not re-shown every frame.
	/// </summary>
	public UIContentToggle actionButtonToggle;
	
	public GameObject clickOverlay;
	
	public Animation BusinessUpgradeMessageAnimation;
	public Text BusinessUpgradeMessageLabel;
	
	/// <summary>
	/// Null until the first Refresh, which Start calls; reassigned on every Refresh.
	/// </summary>
	Business business;
	
	//cache of last values to improve performance and reduce garbage
	int _levelWhenLabelLastUpdated = -1;
	
	double _upgradeCostWhenLabelLastUpdated = -1;
	double _purchaseCostWhenLabelLastUpdated = -1;
	double _revenueWhenLabelLastUpdated = -1;
	
	int _levelWhenDescriptionLastUpdated = -1;
	
	/// <summary>
	/// Buy and upgrade quantity caches are kept apart because each button has its own label.
	/// </summary>
	int _quantityLastBuyLabelRefresh = -1;
	int _quantityLastUpgradeLabelRefresh = -1;
	
	/// <summary>
	/// True while a message animation runs; the delayed callback in
	/// checkToShowPendingUpgradeMessage clears it after 3.2 seconds.
	/// </summary>
	bool isUpgradeMessageAnimating;
	/// <summary>
	/// First-in, first-out queue: ShowMessagesForUpgrades appends and
	/// checkToShowPendingUpgradeMessage removes index 0.
	/// </summary>
	List<string> pendingUpgradeMessages = new List<string>();
	
	Text _upgradeButtonLabel; //cache for lookup optimization
	/// <summary>
	/// Finds the first Text under the upgrade button on first access and keeps it for later calls.
	/// </summary>
	Text upgradeButtonlabel { //cache lookup of label text in upgrade button
		get {
			if(_upgradeButtonLabel == null) {
				_upgradeButtonLabel = upgradeButton.GetComponentInChildren<Text>();
			}
			return _upgradeButtonLabel;
		}
	}
	
	Text _buyButtonLabel;
	Text buyButtonLabel {
		get {
			if(_buyButtonLabel == null) {
				_buyButtonLabel = buyButton.GetComponentInChildren<Text>();
			}
			return _buyButtonLabel;
		}
	}

	// Use this for initialization
	protected virtual void Start () {
		EventDispatcher.BusinessUpgradePurchased += OnBusinessUpgradePurchased;
		Refresh();
	}
	
	protected virtual void OnDestroy() {
		EventDispatcher.BusinessUpgradePurchased -= OnBusinessUpgradePurchased;
	}
	
	/// <summary>
	/// Returns true whenever CycleNumber is nonzero. In cycle 0 it denies if the tutorial limits to
	/// cash-in or the first upgrade, to business1 and this is another business, or to tap upgrades
	/// and this business is not tapping. A denial also shows a fading error 100 units to the right,
	/// so each read can show the message.
	/// </summary>
	bool purchaseAllowedByTutorial { get {
		if(GameDataManager.Instance.Data.CycleNumber != 0) { //after first fall have no tutorial restrictions
			return true;
		}

		bool isAllowed = true; //assume allowed

		//check to deny
		if(TutorialManager.Instance.LimitToOnlyCashIn || TutorialManager.Instance.LimitToOnlyPurchaseFirstUpgrade) {
			isAllowed = false;
		} else if(TutorialManager.Instance.LimitToOnlyPurchaseBusiness1 && business.id != "business1") {
			isAllowed = false;
		} else if(TutorialManager.Instance.LimitToOnlyPurchaseTapUpgrade && !business.isTapping) {
			isAllowed = false;
		}

		if(!isAllowed) {
			FadingText.Show(GameConstants.Instance.GetString("tutorialInvalidAction", "Finish tutorial first"), transform.position+new Vector3(100f,0f,0f),  UIColors.Instance.ErrorMessageColor);
			return false;
		}

		return true;
	}}
	
	/// <summary>
	/// Full refresh every frame while the "Businesses" panel is active; rows on a hidden panel skip
	/// it.
	/// </summary>
	protected virtual void Update() {
		if(PanelManager.Instance.IsPanelActive("Businesses")) {
			Refresh ();
		}
	}
	
	void OnBusinessLevelIncreased(Business b) {
		if(business != null && b.id == business.id) {
			Refresh ();
		}
	}
	
	/// <summary>
	/// Refreshes for upgrades aimed at this business and for those whose businessId is "all".
	/// </summary>
	void OnBusinessUpgradePurchased(Core.Model.BusinessUpgrade up) {
		if((business != null && up.config.businessId == business.id) || up.config.businessId == "all") {
			Refresh ();
		}
	}
	
	public virtual void Refresh() {
		//retrieve business object from model, as we will read stats from the model
		business = Core.Model.BusinessFactory.ById(businessId);
		
		titleText.text = business.config.name;
		bool isHoldingTap = business.isTapping;
		
		//optimization: only update label if the value has changed
		if(_levelWhenLabelLastUpdated != business.upgradeLevel) {
			levelText.text = "Level "+business.upgradeLevel;
			_levelWhenLabelLastUpdated = business.upgradeLevel;
		}
		
		double purchCost = business.purchaseCost; //save local copy to avoid threads issues
		if(purchCost != _purchaseCostWhenLabelLastUpdated) {
			costText.text = "$ "+NumberFormat.LetterSuffix(purchCost, 2);
			_purchaseCostWhenLabelLastUpdated = purchCost;
		}
		
		double businessRevenue = business.revenue; //local copy
		int upgradeLevel = business.upgradeLevel; //local copy
		if(_revenueWhenLabelLastUpdated != businessRevenue || _levelWhenDescriptionLastUpdated != upgradeLevel) {
			_revenueWhenLabelLastUpdated = businessRevenue; //save revenue when this label was created
			_levelWhenDescriptionLastUpdated = upgradeLevel; //save level when earn description was created
			
			earnsTextStringBuilder.Length = 0;
			// A purchased business with automated collection shows per-tap revenue if tapping,
			// else per-second revenue; anything else shows per-collect revenue. Example:
			// purchased, automated, not tapping gives "<revenuePerSecondFormatted> / sec".
			if(business.data.isPurchased && business.isCollectionAutomated) {
				if(isHoldingTap) {
					earnsTextStringBuilder.Append(business.revenueFormatted);
					earnsTextStringBuilder.Append(" / tap");
				} else {
					earnsTextStringBuilder.Append(business.revenuePerSecondFormatted);
					earnsTextStringBuilder.Append(" / sec");
				}
			} else {
				earnsTextStringBuilder.Append(business.revenueFormatted);
				earnsTextStringBuilder.Append(" / collect");
			}
		}
		earnsDescriptionText.text = earnsTextStringBuilder.ToString();
		
		double upgCost = business.upgradeCost; //save local copy to avoid threads issues
		if(upgCost != _upgradeCostWhenLabelLastUpdated) {
			upgradeCostText.text = "$ "+NumberFormat.LetterSuffix(upgCost, 2);
			_upgradeCostWhenLabelLastUpdated = upgCost;
		}
		
		// Compares sprite names so the same sprite is not assigned again every frame.
		if(iconImage.sprite == null || iconImage.sprite.name != business.SpriteIcon.name) {
			iconImage.sprite = business.SpriteIcon;
		}
		
		if(business.data.isPurchased) {
			//Show upgrade buttons/text if not alrady
			if(actionButtonToggle.activeContentName != "Upgrade") {
				actionButtonToggle.Show("Upgrade");
			}
		} else { //business not purchsed -> show buy button
			if(actionButtonToggle.activeContentName != "Buy") {
				actionButtonToggle.Show("Buy");
			}
		}
		
		// Tapping businesses hide the timer bar and skip RefreshTimer.
		if(isHoldingTap) {
			timerProgress.enabled = false;
		} else {
			timerProgress.enabled = true;
			RefreshTimer ();
		}
		
		// Only the button that is currently shown gets its label and interactable state updated.
		if(business.data.isPurchased) {
			RefreshUpgradeButton ();
		} else {
			RefreshBuyButton();
		}
	}
	
	float timerProgressValue { get {
		return timerProgress.fillAmount;
	} set {
		timerProgress.fillAmount = value;
	}}
	
	public void RefreshTimer() {
		bool isActive = business.isTimerActive;
		
		//progress bars
		if(isActive) {
			// Durations at or below minTimeForBusinessProgressBar show a constantly full bar
			// instead of a moving fill.
			if(business.duration <= GameConstants.Instance.minTimeForBusinessProgressBar) {
				timerProgressValue = 1f;
			} else {
				// elapsedCount is cast to float and capped at 1, the full-bar value of fillAmount.
				timerProgressValue = Mathf.Min(1f, (float)business.TimedEvent.elapsedCount);
			}
		}
		else {
			timerProgressValue = 0f;
		}
	}
	
	/// <summary>
	/// On success it refreshes and queues messages from level 0 up to the level after purchase; on
	/// failure it shows "Need More Money" 200 units to the right and plays a sound.
	/// </summary>
	public void OnBuyButtonClicked() {
		if(!purchaseAllowedByTutorial) {
			return;
		}
		
		bool okay = business.Purchase();
		if(okay) {
			Refresh ();
			// Passing 0 makes every level from 1 up to the purchased level get checked for a new
			// upgrade description.
			ShowMessagesForUpgrades(0, business.data.upgradeLevel);
		} else {
			FadingText.Show("Need More Money", transform.position+new Vector3(200f,0f,0f),  UIColors.Instance.ErrorMessageColor);
			AudioHelper.Play("need_more_money");
		}
	}
	
	/// <summary>
	/// Levels read before and after Upgrade let a multi-level purchase queue one message for each
	/// crossed level that has a description.
	/// </summary>
	public void OnUpgradeClicked() {
		if(!purchaseAllowedByTutorial) {
			return;
		}
		
		//original state
		int levelBeforeUpgrade = business.data.upgradeLevel;
		
		//act on request
		bool okay = business.Upgrade();

		//new state
		int levelAfterUpgrade = business.data.upgradeLevel;
		
		if(okay) {
			Refresh ();
			ShowMessagesForUpgrades(levelBeforeUpgrade, levelAfterUpgrade);
			AudioHelper.Play("upgrade_purchased");
		} else {
			Debug.LogWarning("Failed to upgrade, did not have enough money?");
			FadingText.Show("Need More Money", transform.position+new Vector3(200f,0f,0f),  UIColors.Instance.ErrorMessageColor);
			AudioHelper.Play("need_more_money");
		}
	}
	
	public void OnBusinessClicked() {
		BusinessInfoTooltip.Show (business, GetComponent<RectTransform>().position);
	}
	
	void RefreshBuyButton() {
		//One per 10 frames unless buy 1x is selected
		if(GameDataManager.Instance.Data.GameOptions.BuyCount == BuyOptionSelect.Options.buy1x || (Time.frameCount % 10 == 0)) {
			int nextBuyAmt = business.SelectedBuyOptionQuantity;
			
			//only refresh the label when number changes, optimization
			if(nextBuyAmt != _quantityLastBuyLabelRefresh) {
				buyButtonLabel.text = "Buy";
				if(nextBuyAmt > 1) {
					buyButtonLabel.text += " x"+nextBuyAmt;
				}
				
				_quantityLastBuyLabelRefresh = nextBuyAmt;
			}
			
			bool canAfford = business.canAffordPurchase;
				
			if(canAfford) {
				buyButton.interactable = true;
			} else {
				buyButton.interactable = false;
			}
		}
	}
	
	void RefreshUpgradeButton() {
		int nextBuyAmt = business.SelectedBuyOptionQuantity;
		
		//only refresh label when number changes, optimization
		if(nextBuyAmt != _quantityLastUpgradeLabelRefresh) {
			
			// Example: 25 gives "x25"; 1 or less gives "Upgrade".
			upgradeButtonlabel.text = nextBuyAmt > 1 ? "x" + nextBuyAmt : "Upgrade";
			_quantityLastUpgradeLabelRefresh = nextBuyAmt;
		}
		
		bool canAfford = business.canAffordUpgrade;
		if(canAfford) {
			upgradeButton.interactable = true;
		} else {
			upgradeButton.interactable = false;
		}
	}
	
	/// <summary>
	/// Checks each level in the range (before, after]; for example 3 to 6 checks 4, 5 and 6.
	/// Non-empty descriptions are queued, with "Speed" replaced by "Profit" for tapping businesses.
	/// The level-up sound plays once if any were found, and display then starts if nothing is
	/// animating.
	/// </summary>
	void ShowMessagesForUpgrades(int levelBeforeUpgrade, int levelAfterUpgrade) {
		bool isApplicableUpgradeFound = false;
		
		//for each level that is upgraded through, show the description
		for(int level = levelBeforeUpgrade+1; level <= levelAfterUpgrade; level++) {
			string upgradeDescription = LevelBasedBusinessUpgrade.GetDescriptionIfNewUpgrade(level, false);
			
			if(!string.IsNullOrEmpty(upgradeDescription)) {
				isApplicableUpgradeFound = true;
				
				if(business.isTapping) { //adjust description for tapping bosinesses
					upgradeDescription = upgradeDescription.Replace("Speed","Profit");
				}
				
				pendingUpgradeMessages.Add (upgradeDescription);
			}
		}
		
		if(isApplicableUpgradeFound) {
			AudioHelper.Play("building_level_up");
		}
		
		checkToShowPendingUpgradeMessage();
	}
	
	/// <summary>
	/// When idle it takes one message, plays the show animation (stopping other clips) and
	/// schedules a 3.2-second callback. That callback clears the flag and calls this method again,
	/// so queued messages chain until the list is empty.
	/// </summary>
	void checkToShowPendingUpgradeMessage() {
		if(!isUpgradeMessageAnimating && pendingUpgradeMessages.Count > 0) { //start showing a message
			//pop the message from pending list
			string message = pendingUpgradeMessages[0];
			pendingUpgradeMessages.RemoveAt(0);
			
			BusinessUpgradeMessageLabel.text = message;
			BusinessUpgradeMessageAnimation.Play("BusinessUpgradeMessageShow", PlayMode.StopAll);
			isUpgradeMessageAnimating = true;
			CoroutineManager.DoLater(()=>{
				isUpgradeMessageAnimating = false;
				checkToShowPendingUpgradeMessage();				
			},3.2f); //3.2seconds to show

		}
	}
}
