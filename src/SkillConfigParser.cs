using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class SkillConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "skills"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var skills = new List<SkillConfig>();
		foreach (var entry in list) {
			var skill = SkillConfigFactory.FromDictionary(entry as Dictionary<string, object>);
			if (skill == null) {
				Debug.LogWarning("Skipping invalid skill config: " + JsonHelper.Serialize(entry));
				continue;
			}

			skills.Add(skill);
		}

		var holder = SkillConfigPrefab.Instance;
		holder.Skills = skills;
		SetPrefabDirty(holder);
		SkillConfigFactory.InvalidateCache();
		SkillFactory.InvalidateCache();

		return true;
	}
}
