using System.Collections.Generic;

namespace Core.Model
{
	/// <summary>
	/// Keeps one BusinessUpgrade per config id until InvalidateCache.
	/// </summary>
	public static class BusinessUpgradeFactory
	{
		static Dictionary<string, BusinessUpgrade> _upgradeLookupById = new Dictionary<string, BusinessUpgrade>();

		public static BusinessUpgrade FromConfig(BusinessUpgradeConfig config)
		{
			if(!_upgradeLookupById.ContainsKey(config.id)) {
				_upgradeLookupById[config.id] = new BusinessUpgrade(config);
			}
			return _upgradeLookupById[config.id];
		}

		/// <summary>
		/// A new list on every access, in config order: PurchasedUpgradeManager removes from one
		/// result while walking another.
		/// </summary>
		public static List<BusinessUpgrade> AllUpgrades
		{
			get {
				var upgrades = new List<BusinessUpgrade>();
				foreach(BusinessUpgradeConfig config in BusinessUpgradeConfigPrefab.Instance.Upgrades) {
					upgrades.Add(FromConfig(config));
				}
				return upgrades;
			}
		}

		/// <summary>
		/// Purchased upgrades whose businessId is exactly this one ("all" upgrades are not added).
		/// </summary>
		public static List<BusinessUpgrade> PurchasedByBusinessId(string businessId)
		{
			return AllUpgrades.FindAll(u => u.config.businessId == businessId && u.isPurchased);
		}

		public static void InvalidateCache()
		{
			_upgradeLookupById.Clear();
		}
	}
}
