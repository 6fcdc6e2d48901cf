// Stand-in for the Soomla Store billing SDK: how an item is paid for.
namespace Soomla.Store
{
	public class PurchaseType
	{
	}
}
