// Stand-in for the Soomla Store billing SDK: the base of every item the store knows.
namespace Soomla.Store
{
	public class VirtualItem
	{
		public string ItemId { get; protected set; }

		public VirtualItem(string name, string description, string itemId) {
			ItemId = itemId;
		}
	}
}
