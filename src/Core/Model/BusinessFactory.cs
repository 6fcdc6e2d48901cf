using System.Collections.Generic;

namespace Core.Model
{
	/// <summary>
	/// Keeps one Business per id, so every caller shares the same object until InvalidateCache.
	/// </summary>
	public static class BusinessFactory
	{
		static Dictionary<string, Business> _businessLookupById = new Dictionary<string, Business>();

		/// <summary>
		/// Null for an id the config does not list; that result is not cached.
		/// </summary>
		public static Business ById(string id)
		{
			if(_businessLookupById.ContainsKey(id)) {
				return _businessLookupById[id];
			}

			BusinessConfig config = BusinessConfigPrefab.Instance.Businesses.Find(c => c.id == id);
			if(config == null) {
				return null;
			}

			Business business = new Business(config);
			_businessLookupById[id] = business;
			return business;
		}

		/// <summary>
		/// A new list on every access, in config order.
		/// </summary>
		public static List<Business> AllBusinesses
		{
			get {
				var businesses = new List<Business>();
				foreach(BusinessConfig config in BusinessConfigPrefab.Instance.Businesses) {
					businesses.Add(ById(config.id));
				}
				return businesses;
			}
		}

		public static Business TapBusiness
		{
			get { return ById("tapping"); }
		}

		/// <summary>
		/// Drops the cache after a config load, so later lookups build Business objects on the new
		/// configs. Callers still holding old objects keep using those.
		/// </summary>
		public static void InvalidateCache()
		{
			_businessLookupById.Clear();
		}
	}
}
