// Stand-in for the Soomla Store billing SDK: an item paid with real money through the market (billing).
namespace Soomla.Store
{
	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(string productId, double price) {
		}
	}
}
