/*
 * Keeps install attribution fields taken from AppsFlyer conversion data and stores them under
 * one-letter keys in the save.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.Model
{
	[Serializable]
	public class InstallAttributionData
	{
		/// <summary>
		/// Fields start as empty strings, so an unattributed install still serializes with all
		/// three keys.
		/// </summary>
		public string afStatus = string.Empty;
		public string afMediaSource = string.Empty;
		public string afCampaign = string.Empty;
	}

	public class InstallAttributionDataFactory
	{
		// static keys
		public static class Properties 
		{
			public static string afStatus = "s";
			public static string afMediaSource = "ms";
			public static string afCampaign = "c";
		}
		
		public InstallAttributionDataFactory ()
		{
		}

		public static InstallAttributionData FromAppsFlyerConversionData(string conversionData)
		{
			var data = new InstallAttributionData();

			// Empty input, or JSON that does not deserialize, gives the empty-string object and
			// never null.
			if(string.IsNullOrEmpty(conversionData)) return data;

			var dict = JsonHelper.Deserialize<Dictionary<string, object>>(conversionData);
			if(dict == null) return data;

			// Reads AppsFlyer's own key names here. ToDictionary and FromDictionary use the short
			// Properties keys instead.
			data.afStatus = DataFactoryHelper.GetDictionaryValue(dict, "af_status", string.Empty);
			data.afMediaSource = DataFactoryHelper.GetDictionaryValue(dict, "media_source", string.Empty);
			data.afCampaign = DataFactoryHelper.GetDictionaryValue(dict, "campaign", string.Empty);

			return data;
		}

		public static Dictionary<string, object> ToDictionary(InstallAttributionData data)
		{
			var dict = new Dictionary<string, object>();

			dict[Properties.afStatus] = data.afStatus;
			dict[Properties.afMediaSource] = data.afMediaSource;
			dict[Properties.afCampaign] = data.afCampaign;
			
			return dict;
		}

		/// <summary>
		/// Absent keys come back as empty strings.
		/// </summary>
		public static InstallAttributionData FromDictionary(Dictionary<string, object> dict)
	    {
			return new InstallAttributionData
	    	{
	    		afStatus = DataFactoryHelper.GetDictionaryValue(dict, Properties.afStatus, string.Empty),
	    		afMediaSource = DataFactoryHelper.GetDictionaryValue(dict, Properties.afMediaSource, string.Empty),
	    		afCampaign = DataFactoryHelper.GetDictionaryValue(dict, Properties.afCampaign, string.Empty)
	    	};
	    }
	}
}
