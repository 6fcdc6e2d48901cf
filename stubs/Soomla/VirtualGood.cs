// Stand-in for the Soomla Store billing SDK: the base of the goods a game sells.
namespace Soomla.Store
{
	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
		}
	}
}
