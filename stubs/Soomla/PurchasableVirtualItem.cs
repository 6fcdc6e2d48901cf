// Stand-in for the Soomla Store billing SDK: an item that is bought the way its PurchaseType says.
namespace Soomla.Store
{
	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType { get; protected set; }

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}
}
