/*
 * Offers the player the cash still missing to meet the current cycle's net worth requirement. It
 * charges gems when the balance covers the gem price, and otherwise offers an in-app purchase.
 * Start derives a cash-per-gem rate and subscribes to the purchase events, and OnDestroy
 * unsubscribes. Every frame, Update recomputes the shortfall, hides the tooltip once nothing is
 * missing, rewrites the label and decides whether iapItem is set. OnPurchaseClick acts on that
 * choice. Any successful IAP event received while the tooltip exists spends the gems, credits the
 * cash and runs DoCashIn, which hides all dialogs and advances the game cycle.
 */
using Core.IAP;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCashTooltip : TooltipDialog
{
    public Text descriptionLabel;

    double cashAwardedPerGem = 0;
    int maxGemCost = 0;
    int minGemCost = 0;
	Core.IAP.IAPItem iapItem = null;


    public override bool UseShowAnimation
    {
        get { return false; }
    }

    public override bool UseScreenOverlay
    {
        get { return false; }
    }

    void Start()
    {
        Core.Event.EventDispatcher.IapPurchased += IapItemPurchased;
        Core.Event.EventDispatcher.IapPurchaseFailed += IapPurchaseFailed;

        var reward = GemRewardsConfigPrefab.Instance.Rewards.Find(obj => obj.rewardType == "incomeMinutes");
        minGemCost = GameConstants.Instance.GetInt("minGemCostForCashIn", 10);
        maxGemCost = GameConstants.Instance.GetInt("maxGemCostForCashIn", 700);
        if (reward != null)
        {
            // The rate comes from the "incomeMinutes" gem reward. For example, a CashReward of
            // 6000 for a gemCost of 60 gives 100 cash per gem.
            cashAwardedPerGem = reward.CashReward / reward.gemCost;
        }
        else
        {
            Debug.LogWarning("No item found in store that awards cash for gems?");
            // With no such reward, one gem is priced at one minute of current profit.
            cashAwardedPerGem = IdleIncomeManager.Instance.ProfitPerMinute; // Every 1 gem gives us one minute of profit..
        }
    }

    void OnDestroy()
    {
        Core.Event.EventDispatcher.IapPurchased -= IapItemPurchased;
        Core.Event.EventDispatcher.IapPurchaseFailed -= IapPurchaseFailed;
    }

    private void IapItemPurchased(Core.IAP.IAPItem iapPurchased)
    {
        // For example, an IAP that grants 100 gems when 80 are needed animates a bonus of 20,
        // drawn with at most 35 objects.
        var gemBonusAmt = iapPurchased.gemRewardAfterSale - gemsNeeded; // This is the BONUS amt they got, not including the amt they bought.
        if (gemBonusAmt > 0)
        {
            GemsPurchasedAnimation.ShowAnimation( gemBonusAmt, Mathf.Min(35, gemBonusAmt));
        }

        // The deduction is capped at the current balance.
        GameDataManager.Instance.Data.DecrementGems(Mathf.Min(GameDataManager.Instance.Data.GemsBalance, gemsNeeded));
        GameDataManager.Instance.Data.IncrementCash(cashRequired);

        PlayerTrackingManager.Instance.LogEvent("LevelUpPurchased", 
            new System.Collections.Generic.Dictionary<string, object>(){
                    { "GemsNeeded", gemsNeeded }, 
                    { "IapGemCount", iapPurchased.gemRewardAfterSale}, 
                    { "ExtraGems", gemBonusAmt}, 
                    { "CashReward", cashRequired}, 
                    { "IapPurchased", iapPurchased.productId},
                    { "IapPurchasedCost", iapPurchased.price}
            });

        DoCashIn();
    }

    private void IapPurchaseFailed(string error)
	{

	}

    void Update()
    {
        // Zero or less means net worth already meets the requirement, so there is nothing to sell.
        if (cashRequired <= 0)
        {
            Hide();
        }
        else
        {
            if (canPurhcaseWithGems)
            {
                iapItem = null;
                descriptionLabel.text = string.Format("Get the <color=" + ColorHelper.ColorToHex(UIColors.Instance.CashMessageColor) + ">${0}</color> you need to level up for {1}?", NumberFormat.LetterSuffix(cashRequired, 2), gemsNeeded + " gems");               
            }
            else
            {
                // Only reached when gems fall short; the tooltip hides if no IAP item fits the
                // cash needed and gem cap.
                iapItem = IAPItemFactory.ByCashNeeded(cashRequired, maxGemCost);
                if (iapItem != null)
                {
                    string description = "Get the <color=" + ColorHelper.ColorToHex(UIColors.Instance.CashMessageColor) + ">$" + NumberFormat.LetterSuffix(cashRequired, 2) + "</color> you need to level up for ";
                	var gemBonusAmt = iapItem.gemRewardAfterSale - gemsNeeded; // This is the BONUS amt they got, not including the amt they bought.
					if (gemBonusAmt > 0)
					{
                        description += iapItem.price.ToString("C2") + "?  You'll also get " + gemBonusAmt + " gems!";
					}
					else
					{
						description += iapItem.price.ToString("C2") + "?";
					}
                    descriptionLabel.text = description;
                }
                else
                {
                    Hide();
                }
            }
        }
    }

    public void OnPurchaseClick()
    {
        if (canPurhcaseWithGems)
        {
            GameDataManager.Instance.Data.DecrementGems(gemsNeeded);
            GameDataManager.Instance.Data.IncrementCash(cashRequired);
            DoCashIn();
        }
		else if (iapItem != null)
		{
			RallafenStoreManager.Instance.PurchaseIAPItem(iapItem, "PurchaseCashToLevelUp", false);
		}
    }

    void DoCashIn()
    {
        DialogManager.Instance.HideAll();
        GameCycleManager.Instance.DoCycle();
        AudioHelper.Play("cashed_in");
    }

	bool canPurhcaseWithGems
	{
		// Re-evaluated on every read, so a balance change between Update and the click is picked
		// up.
		get { return gemsNeeded <= GameDataManager.Instance.Data.GemsBalance; }
	}

    int gemsNeeded
	{ 
		get
        {
            // For example, 2500 cash at 100 per gem is 25 gems. A result under the minimum is
            // raised to minGemCost, and anything at or above maxGemCost is capped there, while the
            // full cashRequired is still credited.
            double gemsNeededD = cashRequired / cashAwardedPerGem;
            if (gemsNeededD >= maxGemCost) return maxGemCost;
            if (gemsNeededD < minGemCost) return minGemCost;
            return Mathf.CeilToInt((float)gemsNeededD);
        }
	}

    private double cashRequired
    {
        get
        {
            // Becomes negative once net worth passes the requirement.
            return GameCycleManager.Instance.CycleNetWorthRequirement - GameDataManager.Instance.Data.NetWorth;
        }
    }

    public static PurchaseCashTooltip Show(Vector3 position)
    {
        // The dialog is shown through DialogManager, then moved to the given position and given
        // the scale animation.
        var tooltip = (PurchaseCashTooltip)DialogManager.Instance.Show(DialogManager.Dialogs.PurchaseCashTooltip);
        tooltip.MoveTo(position);
        DialogScaleAnimation.Animate(tooltip.gameObject);
        return tooltip;
    }
}
