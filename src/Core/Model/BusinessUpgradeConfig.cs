namespace Core.Model
{
	/// <summary>
	/// A purchasable upgrade from the config. businessId names the business it applies to, or
	/// "all" (every business), "stamina" (valueIncrease ammo at once), "stamina_max" (valueIncrease
	/// more maximum ammo) or "stamina_speed" (recharge interval divided by speedMultiplier).
	/// </summary>
	[System.Serializable]
	public class BusinessUpgradeConfig
	{
		public string id;

		// may contain "{name}", replaced with the business name
		public string title;

		public string description;

		public string imageName;

		public string businessId;

		public double cost;

		// 0 means the upgrade does not change profit or speed
		public double profitMultiplier;

		public double speedMultiplier;

		public double valueIncrease;

		public bool visibleInList;
	}
}
