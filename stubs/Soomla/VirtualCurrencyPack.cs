// Stand-in for the Soomla Store billing SDK: a pack that gives an amount of a currency when bought.
namespace Soomla.Store
{
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount { get; protected set; }
		public string CurrencyItemId { get; protected set; }

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}
}
