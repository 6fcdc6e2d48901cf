/*
 * One store row, driven by a PurchaseItemInfo. Refresh sets the icon, title and price button,
 * looks up the gem reward for gem-priced items and drives the sale overlay for money items. While
 * the store panel is active, Update rewrites the description every frame so cash and stamina
 * amounts follow current values. OnBuyClick either spends gems through the GemReward and plays
 * type-specific feedback and tracking, or starts an in-app purchase for money items.
 */
using System.Text;
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using Core.IAP;

public class PurchaseListItem : MonoBehaviour
{
    public PurchaseItemInfo itemInfo;
    public  Text titleLabel;
    public  Image iconImage;
    public Text descriptionLabel;
    public Text buyLabel;
    public Text gemsBuyLabel;
    public UIContentToggle buttonToggle;
    public GameObject saleOverlay;
	public HorizontalLayoutGroupVariableWidth saleTextLayout;
	public Text originalRewardLabel;
	public Text saleRewardLabel;


    /// <summary>
    /// This builder is reused and cleared by setting Length to zero, so the per-frame description
    /// rebuild does not allocate a new builder.
    /// </summary>
    private StringBuilder descriptionSb = new StringBuilder(255);

    GemReward gemReward;

    public virtual void Update()
    {
		if (itemInfo != null && PanelManager.Instance.IsPanelActive("StorePanel"))
        {
			RefreshDescription();
        }
    }

	protected virtual void RefreshDescription()
    {
        descriptionSb.Length = 0;
		// Cash rewards ignore the item description and show the live cash amount with two
		// decimals.
		if (gemReward != null && gemReward.rewardType == "incomeMinutes")
		{
			double cashReward = gemReward.CashReward;
			descriptionSb.Append("Instantly drop $");
			descriptionSb.Append(NumberFormat.LetterSuffix(cashReward, 2));
		}
		else if (gemReward != null && gemReward.rewardType == "staminaPct")
		{
			// The "{0}" placeholder in the description is filled with the stamina amount,
			// formatted with no decimals and trimmed.
			descriptionSb.Append(itemInfo.description.Replace("{0}", NumberFormat.LetterSuffix(gemReward.StaminaReward, 0).Trim()));
		}
		else
		{
			descriptionSb.Append(itemInfo.description);
		}
        descriptionLabel.text = descriptionSb.ToString();
    }

    public virtual void Refresh()
    {
        // This runs before gemReward is looked up below, so it uses the gemReward from an earlier
        // Refresh (null on a fresh row). Update corrects it on the next frame while the store
        // panel is active.
        RefreshDescription();
        iconImage.sprite = ResourceDataManager.LoadSprite(itemInfo.imageName);

		titleLabel.text = itemInfo.title;

        if (itemInfo.currency == PurchaseItemInfo.Currency.Gems)
        {
            // gemReward only changes for gem-priced items; for other currencies it keeps its
            // previous value.
            gemReward = GemRewardFactory.ById(itemInfo.id);
        }
		                
        if (itemInfo.currency == PurchaseItemInfo.Currency.Gems)
        {
            buttonToggle.Show("GemsButton");
            // Gem prices are shown rounded to a whole number.
            gemsBuyLabel.text = Mathf.RoundToInt(itemInfo.price).ToString();
        }
        else if (itemInfo.currency == PurchaseItemInfo.Currency.Money)
        {
            buttonToggle.Show("IAPButton");
            buyLabel.text = itemInfo.price.ToString("C2");
        }

	    if (itemInfo.currency == PurchaseItemInfo.Currency.Money)
        {
	    	// The sale overlay replaces the title only for money items while a sale is active; in
	    	// every other case the overlay is hidden and the title shown.
	    	if (NextPurchaseSaleManager.IsActive)
	    	{
				saleOverlay.SetActive(true);
				titleLabel.enabled = false;

	    		// The reward might change based on how long the sale has been running, so update the text's values.
				var saleItem = IAPItemFactory.ById(itemInfo.id);
				var rewardStr = NumberFormat.LetterSuffix(saleItem.gemReward, 1);
				// When the one-decimal form contains ".0", it is redone with no decimals so a
				// whole amount shows without a trailing zero.
				if (rewardStr.Contains(".0"))
					rewardStr = NumberFormat.LetterSuffix(saleItem.gemReward, 0);
				originalRewardLabel.text = rewardStr;

				var rewardSaleStr = NumberFormat.LetterSuffix(saleItem.gemRewardAfterSale, 1);
				if (rewardSaleStr.Contains(".0"))
					rewardSaleStr = NumberFormat.LetterSuffix(saleItem.gemRewardAfterSale, 0);
				saleRewardLabel.text = rewardSaleStr;

	    		// Jump down to DoNextFrame since the layout has to happen after we fully resize the parents.
	    		CoroutineManager.DoNextFrame(() =>
				{
					saleTextLayout.Refresh();
				});
	    	}
			else
			{
	    		saleOverlay.SetActive(false);
				titleLabel.enabled = true;
			}
	    }
        else
        {
			saleOverlay.SetActive(false);
			titleLabel.enabled = true;
            // Nothing yet for other items...
        }
    }

    public void OnBuyClick()
    {
        AudioHelper.Play("ui_click");

		//If no tutorial, only lvl up clicks allowed 
    	if (!TutorialManager.Instance.IsTutorialOver && TutorialManager.Instance.LimitToOnlyCashPurchase)
    	{
			// During a tutorial limited to cash purchases, only rows whose gemReward is an
			// "incomeMinutes" reward pass. Money rows and rows without a reward get the warning
			// text instead.
			if (gemReward == null || gemReward.rewardType != "incomeMinutes")
			{
				FadingText.Show(GameConstants.Instance.GetString("tutorialInvalidAction", "Finish tutorial first"), this.transform.position + new Vector3(100, 0, 0), UIColors.Instance.ErrorMessageColor);
				return;
			}
    	}

        if (itemInfo.currency == PurchaseItemInfo.Currency.Gems)
        {
            // Purchase returns false when the gem balance did not cover the cost.
            bool hadEnoughGems = gemReward.Purchase();
            if (hadEnoughGems)
            {
                if (gemReward.rewardType == "stamina")
                {
                    AudioHelper.Play("stamina_collected");
                    // The flying ammo is drawn with at most 30 objects, whatever the reward size.
                    AmmoCollectAnimation.ShowAnimation(
                        buyLabel.transform.position+ new Vector3(-20,0,0), 
                        gemReward.rewardValue, 
                        Mathf.Min(30, gemReward.rewardValue));

                    PlayerTrackingManager.Instance.LogEvent("GemsSpent", 
                        new System.Collections.Generic.Dictionary<string, object>(){
                        { "GemsSpentOn", "Ammo" }, 
                        { "RewardAmount", gemReward.rewardValue }, 
                        { "NumGemsSpent", gemReward.gemCost}});
                }
                else if (gemReward.rewardType == "staminaPct")
                {
                    AudioHelper.Play("stamina_collected");
					var ammoObjsToSpawn = Mathf.Min(30, gemReward.StaminaReward);
					AmmoCollectAnimation.ShowAnimation(
                        buyLabel.transform.position + new Vector3(-20, 0, 0),
                        gemReward.StaminaReward,
                        ammoObjsToSpawn);

                    PlayerTrackingManager.Instance.LogEvent("GemsSpent",
                        new System.Collections.Generic.Dictionary<string, object>(){
                        { "GemsSpentOn", "ClipRefill"},
                        { "RewardAmount", gemReward.rewardValue},
                        { "NumGemsSpent", gemReward.gemCost}});
                }
                else if (gemReward.rewardType == "incomeMinutes")
                {
                    AudioHelper.Play("cash_collected");
                    CashPurchaseAnimation.Play(gemReward.CashReward);

                    PlayerTrackingManager.Instance.LogEvent("GemsSpent",
                        new System.Collections.Generic.Dictionary<string, object>(){
                        { "GemsSpentOn", "Cash"},
                        { "RewardAmount", GameCycleManager.Instance.CycleNetWorthRequirement / gemReward.CashReward * 100},
                        { "NumGemsSpent", gemReward.gemCost}});
                }
                else if (gemReward.rewardType == "incomeMultiplier")
                {
                    PlayerTrackingManager.Instance.LogEvent("GemsSpent",
                        new System.Collections.Generic.Dictionary<string, object>(){
                        { "GemsSpentOn", "IncomeMultiplier"},
                        { "RewardAmount", gemReward.rewardValue}, 
                        { "NumGemsSpent", gemReward.gemCost}});

                    AudioHelper.Play("cash_collected");
                    CashPurchaseAnimation.Play("2x All Income!");

                    // Just refresh the page to enable/disable buttons.
                    StorePanel.Instance.Refresh();
                }
				else if (gemReward.rewardType == "damageMultiplier") 
				{
					PlayerTrackingManager.Instance.LogEvent("GemsSpent", 
                        new System.Collections.Generic.Dictionary<string, object>(){
						{ "GemsSpentOn", "DamageMultiplier"}, 
						{ "RewardAmount", gemReward.rewardValue}, 
						{ "NumGemsSpent", gemReward.gemCost}});
					
					AudioHelper.Play("stamina_collected");
					StrengthParticleAnimation.Play("2x All Damage!");
					
					// Just refresh the page to enable/disable buttons.
					StorePanel.Instance.Refresh();
				}
            }
            else
            {
                // A fresh lookup of the reward by id is handed to the dialog.
                NeedMoreGemsDialog.Show(GemRewardFactory.ById(itemInfo.id));
            }
        }
        else if (itemInfo.currency == PurchaseItemInfo.Currency.Money)
        {
			//Do an in app purchase...
			var item = IAPItemFactory.ById(itemInfo.id);
			// Money items go straight to the store manager, tagged with the "StorePanel" source.
			RallafenStoreManager.Instance.PurchaseIAPItem(item, "StorePanel", true);
        }
    }
}
