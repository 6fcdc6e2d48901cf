using Core.Event;

namespace Core.Model
{
	/// <summary>
	/// One upgrade's config with its save record, which is looked up on every access because a
	/// cash-in replaces the save's dictionaries.
	/// </summary>
	public class BusinessUpgrade
	{
		public BusinessUpgradeConfig config;

		public BusinessUpgrade(BusinessUpgradeConfig _config)
		{
			config = _config;
		}

		public string id {
			get { return config.id; }
		}

		public BusinessUpgradeSaveData data {
			get { return BusinessUpgradeSaveDataFactory.ById(id); }
		}

		public bool isPurchased {
			get { return data.isPurchased; }
		}

		public bool canAfford {
			get { return GameDataQuery.CanAfford(config.cost); }
		}

		public bool PurchaseUpgrade()
		{
			if(isPurchased || !canAfford) {
				return false;
			}

			GameData gameData = GameDataQuery.Data;
			gameData.DecrementCash(config.cost);
			data.isPurchased = true;

			gameData.UpgradesPurchasedThisCycle++;
			gameData.UpgradesPurchasedThisSession++;
			gameData.SpentOnUpgradesThisCycle += config.cost;
			gameData.SpentOnUpgradesThisSession += config.cost;

			EventDispatcher.TriggerBusinessUpgradePurchased(this);
			return true;
		}
	}
}
