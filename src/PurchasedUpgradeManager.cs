/*
 * Caches purchased business upgrades by business id, along with the list of upgrades not yet
 * purchased. InvalidateCache rebuilds both from BusinessFactory and BusinessUpgradeFactory on
 * Awake, on a config update and on a cycle. It replays every purchased upgrade through the same
 * handler that purchase events use. That handler removes the upgrade from the unpurchased list and
 * files it under its business, or under every known business id when the id is "all".
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Model;
using Core.Event;

public class PurchasedUpgradeManager : MonoBehaviour
{
    public Dictionary<string, List<BusinessUpgrade>> PurchasedUpgradesByBusinessId = new Dictionary<string, List<BusinessUpgrade>>();
    public List<string> AllBusinessIds = new List<string>();
    public List<BusinessUpgrade> UnPurchasedUpgrades = new List<BusinessUpgrade>();

    public static PurchasedUpgradeManager Instance = null;

    private void Awake()
    {
        Instance = this;

        EventDispatcher.BusinessUpgradePurchased += OnBusinessUpgradePurchased;
        EventDispatcher.PlayerCycled += OnPlayerCycled;
        EventDispatcher.GameConfigUpdated += OnGameConfigUpdated;

        InvalidateCache();
    }

    private void OnDestroy()
    {
        EventDispatcher.BusinessUpgradePurchased -= OnBusinessUpgradePurchased;
        EventDispatcher.PlayerCycled -= OnPlayerCycled;
        EventDispatcher.GameConfigUpdated -= OnGameConfigUpdated;
    }

    private void OnGameConfigUpdated()
    {
        InvalidateCache();
    }

    private void OnBusinessUpgradePurchased(BusinessUpgrade upgradePurchased)
    {
        // Matched by id rather than by reference, so an upgrade object from a different factory
        // call still removes its entry.
        int foundUnPurchasedUpgradeIndex = FindUnpurchasedUpgradeIndex(upgradePurchased);
        if (foundUnPurchasedUpgradeIndex >= 0)
        {
            UnPurchasedUpgrades.RemoveAt(foundUnPurchasedUpgradeIndex);
        }

        string businessId = upgradePurchased.config.businessId;

        // a boost to all businesses
        if(businessId == "all") {
            foreach(string id in this.AllBusinessIds) {
                this.addPurchasedUpgradeToBusiness(upgradePurchased, id);
            }
        }
        else {        
            this.addPurchasedUpgradeToBusiness(upgradePurchased, businessId);            
        }
    }

    private void addPurchasedUpgradeToBusiness(BusinessUpgrade upgradePurchased, string businessId) {
        if (!PurchasedUpgradesByBusinessId.ContainsKey(businessId))
        {
            PurchasedUpgradesByBusinessId[businessId] = new List<BusinessUpgrade>();
        }

        List<BusinessUpgrade> currentUpgradesForBusiness = PurchasedUpgradesByBusinessId[businessId];
        // Skips an upgrade whose id is already listed, so a repeated event or a replay never adds
        // it twice.
        bool notYetInCache = true;
        
        foreach (BusinessUpgrade upgrade in currentUpgradesForBusiness)
        {
            if (upgrade.id == upgradePurchased.id)
            {
                notYetInCache = false;
                break;
            }
        }

        if (notYetInCache)
        {
            PurchasedUpgradesByBusinessId[businessId].Add(upgradePurchased);
        }        
    }

    private int FindUnpurchasedUpgradeIndex(BusinessUpgrade up)
    {
        int find = -1;
        // The loop stops at the first match and returns -1 when there is none.
        for (int i = 0; find < 0 && i < UnPurchasedUpgrades.Count; i++)
        {
            if (UnPurchasedUpgrades[i].id == up.id)
                find = i;
        }

        return find;
    }

    private void InvalidateCache()
    {
        PurchasedUpgradesByBusinessId.Clear();
        AllBusinessIds.Clear();
        List<Business> allBusinesses = BusinessFactory.AllBusinesses;
        foreach (Business curBusiness in allBusinesses)
        {
            AllBusinessIds.Add(curBusiness.id);
        }

        // The replay below removes the purchased upgrades from this list, leaving only the
        // unpurchased ones.
        UnPurchasedUpgrades = BusinessUpgradeFactory.AllUpgrades;
        
        List<BusinessUpgrade> upgrades = BusinessUpgradeFactory.AllUpgrades;
        foreach (BusinessUpgrade curUpgrade in upgrades)
        {
            if (curUpgrade.isPurchased)
            {
                OnBusinessUpgradePurchased(curUpgrade);
            }
        }
    }

    private void OnPlayerCycled()
    {
        InvalidateCache();
    }

    /// <summary>
    /// Returns the stored list itself for a known id, and a new empty list for an unknown one.
    /// </summary>
    public List<BusinessUpgrade> GetPurchasedUpgradesForBusiness(string businessId)
    {
        if (!PurchasedUpgradesByBusinessId.ContainsKey(businessId))
        {
            return new List<BusinessUpgrade>() { };
        }

        return PurchasedUpgradesByBusinessId[businessId];
    }
}
