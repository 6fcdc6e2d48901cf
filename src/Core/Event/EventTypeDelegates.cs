/*
 * Declares the handler signatures used by the EventDispatcher events; each lists the payload a
 * listener receives. HandlePowerUpCallback is shared by power-up activation and deactivation, and
 * HandleAdProfitChangeCallback by both ad profit boost events.
 */
using Core.IAP;
using Core.Model;

namespace Core.Event
{
	/**
	 * Event actions definitions.
	 */
	public delegate void HandleBusinessPurchased(Business business);
	
	public delegate void HandleBusinessUpgradePurchased(BusinessUpgrade upgrade);

	/// <summary>
	/// numberOfLevels is the count of levels gained in that one step.
	/// </summary>
	public delegate void HandleBusinessLevelIncreased(Business business, int numberOfLevels);
	
	
	public delegate void HandleGameConfigUpdated();

	public delegate void HandleItemAddedToInventory(Item item, int quantityAdded = 1);

	public delegate void HandleItemInventoryChanged();
	
	public delegate void HandleItemDropped(string itemId);
	
	public delegate void HandleBossKilled(Boss boss);

	public delegate void HandlePlayerCycled();

	public delegate void HandlePowerUpCollected(PowerUp up, PowerupCrate crate);

	public delegate void HandlePowerUpCallback(PowerUpType powerUpType);
	
	public delegate void HandleAdProfitChangeCallback();

	public delegate void HandleAchievementEarned(Achievement achievement);

	public delegate void HandleIapPurchased(IAPItem item);
	
	public delegate void HandlePurchaseManagerInit();

	public delegate void HandlePurchaseManagerInitFailed();

	public delegate void HandleIapPurchaseFailed(string error);
}
