// Stand-in for the Soomla Store billing SDK: a currency whose balance the store keeps in memory.
namespace Soomla.Store
{
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) {
		}

		public void ResetBalance(int balance) {
			StoreInventory.Balances[ItemId] = balance;
		}
	}
}
