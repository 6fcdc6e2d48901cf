/*
 * Stores the skill point balance and per-skill levels and converts them to a save dictionary in
 * which each level becomes a "Type:level" string.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.Model
{
	[Serializable]
	public class SkillsSaveData
	{
		public int SkillPointBalance;
		public Dictionary<SkillTypes, int> SkillLevels;

		public SkillsSaveData ()
		{
			SkillLevels = new Dictionary<SkillTypes, int>();
			SkillPointBalance = 0;
		}

		public int GetSkillLevel(SkillTypes skill)
		{
			if (SkillLevels.ContainsKey(skill))
			{
				return SkillLevels[skill];
			}
			// Skills without an entry count as level 1, the same level Upgrade assumes.
			return 1;
		}
	}

	public static class SkillsSaveDataFactory
	{
		public static class Properties 
		{
			public static string SkillPointBalance = "spb";
			public static string SkillLevels = "sl";
		}

		public static Dictionary<string, object> ToDictionary(SkillsSaveData data)
		{
			var dict = new Dictionary<string, object>();

			dict[Properties.SkillPointBalance] = data.SkillPointBalance;

			var levels = new List<string>();

			foreach (KeyValuePair<SkillTypes, int> kvp in data.SkillLevels)
			{
				// Levels of 0 or less are left out. For example, AmmoMax at 3 is written as
				// "AmmoMax:3".
				if (kvp.Value > 0)
				{
					string val = kvp.Key + ":" + kvp.Value;
					levels.Add(val);
				}
			}

			dict[Properties.SkillLevels] = levels;
			
			return dict;
		}

		public static SkillsSaveData FromDictionary(Dictionary<string, object> dict)
	    {
	    	var data = new SkillsSaveData();

	    	// Without the spb key an empty object is returned, even when level strings are
	    	// present.
	    	if (dict == null || !dict.ContainsKey(Properties.SkillPointBalance))
	    		return data;

	    	if (dict.ContainsKey(Properties.SkillLevels))
	    	{
	    		var levels = DataFactoryHelper.GetDictionaryList<string>(dict, Properties.SkillLevels);

	    		foreach (var field in levels)
	    		{
	    			// Entries that do not split into exactly two parts are skipped. The name goes
	    			// through EnumFromString and the level through int.Parse.
	    			if (field.Contains(":"))
	    			{
	    				var kvp = field.Split(':');
	    				if (kvp.Length == 2)
	    				{
							var type = DataFactoryHelper.EnumFromString<SkillTypes>(kvp[0]);
							var levelNum = int.Parse(kvp[1]);

							data.SkillLevels[type] = levelNum;							
	    				}
	    			}
	    		}
	    	}
	
	    	data.SkillPointBalance = DataFactoryHelper.GetDictionaryInt(dict, Properties.SkillPointBalance, 0);
	    	return data;
	    }
	}
}
