/*
 * Gathers the game's events as static events, each paired with a Trigger method that other code
 * calls to raise it. A Trigger method calls its handlers only when the event has subscribers, so
 * raising an event with no listeners does nothing. Handlers are multicast delegates, run
 * synchronously in subscription order on the caller's thread; an exception in one handler reaches
 * the Trigger caller and skips the handlers after it.
 */
using Core.IAP;
using Core.Model;

namespace Core.Event
{
	public static class EventDispatcher
	{
		#region event definitions
		
		/// <summary>
		/// Listeners subscribe with += and must remove themselves with -=, since the static event
		/// keeps a reference to each handler.
		/// </summary>
		public static event HandleBusinessPurchased BusinessPurchased;

		public static event HandleBusinessUpgradePurchased BusinessUpgradePurchased;

		public static event HandleBusinessLevelIncreased BusinessLevelIncreased;
		
		/// <summary>
		/// GameConfigFactory raises this only when a loaded config's checksum differs from the last
		/// one accepted.
		/// </summary>
		public static event HandleGameConfigUpdated GameConfigUpdated;

		public static event HandleItemAddedToInventory ItemAddedToInventory;
		
		public static event HandleItemInventoryChanged ItemInventoryChanged;

		public static event HandleItemDropped ItemDropped;
		
		/**
		 * Predefined boss kills
		 */
		public static event HandleBossKilled BossKilled;

		/**
		 * Player cash-in
		 */
		public static event HandlePlayerCycled PlayerCycled;

		public static event HandlePowerUpCollected PowerUpCollected;

		public static event HandlePowerUpCallback PowerUpActivated;

		public static event HandlePowerUpCallback PowerUpDeactivated;

		public static event HandleAdProfitChangeCallback AdProfitBoostActivated;

		public static event HandleAdProfitChangeCallback AdProfitBoostDeactivated;

		public static event HandleAchievementEarned AchievementEarned;

		public static event HandleIapPurchased IapPurchased;

		public static event HandleIapPurchaseFailed IapPurchaseFailed;
		#endregion event definitions
		
		#region event firing implementation public interface
		public static void TriggerBusinessPurchased(Business business)
		{
			if (BusinessPurchased != null) {
				BusinessPurchased(business);
			}
		}
		
		public static void TriggerBusinessUpgradePurchased(BusinessUpgrade upgrade)
		{
			if (BusinessUpgradePurchased != null) {
				BusinessUpgradePurchased(upgrade);
			}
		}
		
		/// <summary>
		/// numberOfLevels carries how many levels were gained in one step, which may be more than
		/// one.
		/// </summary>
		public static void TriggerBusinessLevelIncreased(Business business, int numberOfLevels)
		{
			if (BusinessLevelIncreased != null) {
				BusinessLevelIncreased(business, numberOfLevels);
			}
		}
		
		public static void TriggerGameConfigUpdated()
		{
			if (GameConfigUpdated != null) {
				GameConfigUpdated();
			}
		}
		
		/// <summary>
		/// quantityAdded defaults to 1 when a caller adds a single item.
		/// </summary>
		public static void TriggerItemAddedToInventory(Item item, int quantityAdded = 1)
		{
			if (ItemAddedToInventory != null) {
				ItemAddedToInventory(item, quantityAdded);
			}
		}

		public static void TriggerItemInventoryChanged()
		{
			if (ItemInventoryChanged != null) {
				ItemInventoryChanged();
			}
		}
		
		public static void TriggerItemDropped(string itemId)
		{
			if (ItemDropped != null) {
				ItemDropped(itemId);
			}
		}

		public static void TriggerBossKilled(Boss bossKilled)
		{
			if(BossKilled != null){
				BossKilled(bossKilled);
			}
		}
		
		/**
		 * Trigger event for the player cycling (cash in).
		 */
		public static void TriggerPlayerCycled()
		{
			if(PlayerCycled != null){
				PlayerCycled();
			}
		}

		/// <summary>
		/// Passes both the power-up and the crate it came from.
		/// </summary>
		public static void TriggerPowerUpCollected(PowerUp up, PowerupCrate crate)
		{
			if(PowerUpCollected != null){
				PowerUpCollected(up, crate);
			}
		}
		
		/// <summary>
		/// Activation and deactivation share one delegate type and are told apart only by which
		/// event fires.
		/// </summary>
		public static void TriggerPowerUpActivated(PowerUpType powerUpType)
		{
			if (PowerUpActivated != null) {
				PowerUpActivated(powerUpType);
			}
		}
		
		public static void TriggerPowerUpDeactivated(PowerUpType powerUpType)
		{
			if (PowerUpDeactivated != null) {
				PowerUpDeactivated(powerUpType);
			}
		}

		public static void TriggerAdProfitBoostActivated()
		{
			if (AdProfitBoostActivated != null) {
				AdProfitBoostActivated();
			}
		}
		
		public static void TriggerAdProfitBoostDeactivated()
		{
			if (AdProfitBoostDeactivated != null) {
				AdProfitBoostDeactivated();
			}
		}
		
		public static void TriggerAchievementEarned(Achievement achievement)
		{
			if (AchievementEarned != null) {
				AchievementEarned(achievement);
			}
		}
		
		public static void TriggerIapPurchased(IAPItem iap)
		{
			if (IapPurchased != null) {
				IapPurchased(iap);
			}
		}

		public static void TriggerIapPurchaseFailed(string error)
		{
			if (IapPurchaseFailed != null) {
				IapPurchaseFailed(error);
			}
		}
		
		#endregion event firing implementation public interface
	}
}
