// Stand-in for the Soomla Store billing SDK: a good that can be bought many times and used up.
namespace Soomla.Store
{
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
		}
	}
}
