/*
 * One entry in the upgrades list that shows an upgrade's title, cost, description and icon and
 * handles its purchase. The list controller assigns upgrade and then calls Refresh; while upgrade
 * is null, Refresh only logs a warning and returns. While the "Upgrades" panel is active, Update
 * keeps only the purchase button's interactable state current.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Event;
using Core.Model;

public class BusinessUpgradeListItem : MonoBehaviour {
	public Core.Model.BusinessUpgrade upgrade;

	public Text titleText;
	public Text costText;
	public Text descriptionText;
	public Image iconImage;
	public Button purchaseButton;
	
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	void Awake() {
	}
	
	public void Refresh() {
		if(upgrade == null) {
			Debug.LogWarning("Attempt to Refresh UpgradeListItem UI before assigning upgrade info");
			return;
		}
		
		titleText.text = getUpgradeTitle();
		costText.text = "$ "+NumberFormat.LetterSuffix(upgrade.config.cost,2);
		descriptionText.text = upgrade.config.description;
		
		iconImage.sprite = ResourceDataManager.LoadSprite(upgrade.config.imageName);
		
		//Different states
		RefreshPurchaseButtonState();
	}
	


	/// <summary>
	/// On success the title taken before the purchase is shown as a top message. For a "stamina"
	/// upgrade, while fewer than 50 collect animations are active, an ammo animation plays with the
	/// box count from valueIncrease, showing at most 15. Example: valueIncrease 40 gives boxCount
	/// 40 and showCount 15.
	/// </summary>
	public void OnBuyButtonClicked() {
		if(!purchaseAllowedByTutorial) {
			return;
		}
		
		string originalTitle = getUpgradeTitle();

		bool okay = upgrade.PurchaseUpgrade();
		if(okay) {
			TopMessageManager.ShowMessage(originalTitle);
			
			//include show message animation when required
			if(upgrade.config.businessId == "stamina" && AmmoCollectPool.Instance.activeInstanceCount < 50) {
				//base number of ammo collect animations
				int boxCount = Mathf.RoundToInt((float)upgrade.config.valueIncrease); //has energy value in value increase
				int showCount = Mathf.Min(15, boxCount); //cap the number of animations shown to save fps
				
				AmmoCollectAnimation.ShowAnimation(purchaseButton.transform.position+new Vector3(-20f,0f, 0f), boxCount, showCount);
				
			}
		} else {
			FadingText.Show("Need More Money", transform.position+new Vector3(200f,0f,0f),  UIColors.Instance.ErrorMessageColor);
			AudioHelper.Play("need_more_money");
		}
	}
	
	void RefreshPurchaseButtonState() {
		if(upgrade.canAfford) {
			purchaseButton.interactable = true;
		} else {
			purchaseButton.interactable = false;
		}
	}
	
	/// <summary>
	/// When businessId resolves to a business, "{name}" in the title is replaced with that
	/// business's config name; otherwise the title is returned unchanged.
	/// </summary>
	string getUpgradeTitle() {
		Business lookupBusinessForTitle = BusinessFactory.ById(upgrade.config.businessId);
		if(lookupBusinessForTitle != null) {
			if(upgrade.config.title.Contains("{name}")) {
				return upgrade.config.title.Replace("{name}",lookupBusinessForTitle.config.name);
			} else {
				return upgrade.config.title;
			}
		} else { //no business found for businessId
			return upgrade.config.title;
		}
	}
	
	void Update() {
		if(PanelManager.Instance.IsPanelActive("Upgrades")) {
			RefreshPurchaseButtonState();
		}
	}

	/// <summary>
	/// Always returns true, so this entry has no tutorial gating.
	/// </summary>
	bool purchaseAllowedByTutorial { get {
		return true;
	}}
}
