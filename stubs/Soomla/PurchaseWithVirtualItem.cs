// Stand-in for the Soomla Store billing SDK: an item paid with an amount of a currency (the game spends its own currency).
namespace Soomla.Store
{
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public PurchaseWithVirtualItem(string targetItemId, int amount) {
		}
	}
}
