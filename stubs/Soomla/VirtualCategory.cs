// Stand-in for the Soomla Store billing SDK: a named group of goods (the store only takes note of it).
using System.Collections.Generic;

namespace Soomla.Store
{
	public class VirtualCategory
	{
		public VirtualCategory(string name, List<string> goodItemIds) {
		}
	}
}
