using Core.IAP;

namespace Core.Event
{
    public delegate void HandleIapPurchased(IAPItem iapPurchased);

    public delegate void HandleIapPurchaseFailed(string error);

	public delegate void HandleBusinessPurchased(Model.Business businessPurchased);

	public delegate void HandleBusinessLevelIncreased(Model.Business businessPurchased, int numberOfLevels);

	public delegate void HandleBusinessUpgradePurchased(Model.BusinessUpgrade upgradePurchased);

	public delegate void HandleBossKilled(Model.Boss bossKilled);

	public delegate void HandlePowerUpCollected(Model.PowerUp powerup, PowerupCrate crate);

	public delegate void HandleItemAddedToInventory (Model.Item item, int quantity);

    public delegate void HandleItemInventoryChanged();

	public delegate void HandleAchievementEarned(Model.Achievement a);

	public delegate void HandleItemDropped(string itemId);

	public delegate void HandleGameConfigUpdated();

	public delegate void HandlePowerUpCallback(Model.PowerUpType powerUpType);

	public delegate void HandleAdProfitChangeCallback();

	public delegate void HandlePlayerCycled ();
}
