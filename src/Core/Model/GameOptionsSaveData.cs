/*
 * Stores the player's option toggles and converts them to and from the short-keyed dictionary used
 * inside the save JSON.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.Model
{
	[Serializable]
	public class GameOptionsSaveData
	{
		public bool SoundFxEnabled;
		public bool MusicEnabled;
		public bool PushNotificationsEnabled;
		public int TargetFrameRate;
		public BuyOptionSelect.Options BuyCount;

		/// <summary>
		/// Sound and music start on. Push notifications, frame rate and buy count keep their type
		/// defaults until FromDictionary fills them.
		/// </summary>
		public GameOptionsSaveData()
		{
			SoundFxEnabled = true;
			MusicEnabled = true;
		}
	}

	public static class GameOptionsSaveDataFactory
	{
		public static class Properties 
		{
			public static string SfxEnabled = "sfx";
			public static string PushNotificationsEnabled = "pnOn";
			public static string MusicEnabled = "music";
			public static string BuyCount = "buyCnt";
			public static string TargetFrameRate = "fps";
		}

		public static Dictionary<string, object> ToDictionary(GameOptionsSaveData data)
		{
			var dict = new Dictionary<string, object>();

			dict[Properties.SfxEnabled] = data.SoundFxEnabled;
			dict[Properties.MusicEnabled] = data.MusicEnabled;
			// BuyCount is written as its enum name and read back by name, with buy1x as the
			// fallback.
			dict[Properties.BuyCount] = data.BuyCount.ToString();
			dict[Properties.TargetFrameRate] = data.TargetFrameRate;
			dict[Properties.PushNotificationsEnabled] = data.PushNotificationsEnabled;
			
			return dict;
		}

		public static GameOptionsSaveData FromDictionary(Dictionary<string, object> dict)
	    {
	    	// Without the sfx key, the whole entry is treated as absent and null is returned.
	    	if(dict == null || !dict.ContainsKey(Properties.SfxEnabled))
	    		return null;
	
	    	// Missing keys fall back to these defaults: sound and music on, push notifications on
	    	// only when a push token exists, and frame rate 60.
	    	return new GameOptionsSaveData
	    	{
	    		SoundFxEnabled = DataFactoryHelper.GetDictonaryBool(dict, Properties.SfxEnabled, true),
	    		MusicEnabled = DataFactoryHelper.GetDictonaryBool(dict, Properties.MusicEnabled, true),
				PushNotificationsEnabled = DataFactoryHelper.GetDictonaryBool(dict, Properties.PushNotificationsEnabled, PushNotifHelper.HasPnToken),
				BuyCount = DataFactoryHelper.GetDictionaryEnum<BuyOptionSelect.Options>(dict, Properties.BuyCount, BuyOptionSelect.Options.buy1x),
				TargetFrameRate = DataFactoryHelper.GetDictionaryInt(dict, Properties.TargetFrameRate, 60)
	    	};
	    }
	}
}
