/*
 * Builds SkillConfig entries from "skills" and stores them on SkillConfigPrefab, marked dirty.
 * Only then are both the SkillConfigFactory and SkillFactory caches invalidated. A null list
 * returns false.
 */
using Core.Model;

public class SkillConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "skills"; }
	}

	public override bool Parse()
	{
		var skills = DataFactoryHelper.ParseList(dataObject, SkillConfigFactory.FromDictionary);
		if (skills == null) {
			return false;
		}

		var holder = SkillConfigPrefab.Instance;
		holder.Skills = skills;
		SetPrefabDirty(holder);
		SkillConfigFactory.InvalidateCache();
		SkillFactory.InvalidateCache();

		return true;
	}
}
