/*
 * Resolves SkillConfig objects by id, caching successful lookups from SkillConfigPrefab in a
 * public static dictionary, and builds new configs from loosely typed dictionaries. ByType uses
 * the enum member name as the id, and InvalidateCache empties the cache so that later lookups
 * search the prefab list again.
 */
using System.Collections.Generic;

namespace Core.Model
{
    public static class SkillConfigFactory
    {

        public static Dictionary<string, SkillConfig> SkillConfigsById = new Dictionary<string, SkillConfig>();
        public static void InvalidateCache()
        {
            SkillConfigsById.Clear();
        }

        public static SkillConfig ById(string id)
        {
            if (SkillConfigsById.ContainsKey(id))
            {
                return SkillConfigsById[id];
            }

            // A cache miss does a linear Find over the prefab list; unknown ids are not cached, so
            // each repeated lookup searches again and logs another warning.
            SkillConfig config = SkillConfigPrefab.Instance.Skills.Find(i => i.id == id);

            if (config == null)
            {
                UnityEngine.Debug.LogWarning("Attempt to lookup unknown SkillConfig by id '" + id + "'");
            }
            else
            {
                SkillConfigsById[id] = config;
            }

            return config;
        }

        public static SkillConfig ByType(SkillTypes skillType)
        {
            // Example: SkillTypes.WeaponDamage looks up the id "WeaponDamage".
            return ById(skillType.ToString());
        }

        public static List<SkillConfig> AllSkills
        {
            get
            {
                return SkillConfigPrefab.Instance.Skills;
            }
        }

        public static SkillConfig FromDictionary(Dictionary<string, object> dict)
        {
            // Only id, title and valueIncrease are required, and the cost and icon keys fall back
            // to defaults. Several input keys differ from the field names: description feeds
            // descriptionFormat, costExp feeds costExponent and icon feeds iconName1.
            if (dict == null || !dict.ContainsKey("id") || !dict.ContainsKey("title") || !dict.ContainsKey("valueIncrease"))
                return null;

            return new SkillConfig
            {
                id = DataFactoryHelper.GetDictionaryValue(dict, "id", string.Empty),
                title = DataFactoryHelper.GetDictionaryValue(dict, "title", string.Empty),
                descriptionFormat = DataFactoryHelper.GetDictionaryValue(dict, "description", string.Empty),
                valueIncrease = DataFactoryHelper.GetDictionaryDouble(dict, "valueIncrease", 0),
                costExponent = (float)DataFactoryHelper.GetDictionaryDouble(dict, "costExp", 0),
                costLinear = (float)DataFactoryHelper.GetDictionaryDouble(dict, "costLinear", 0),
                iconName1 = DataFactoryHelper.GetDictionaryValue(dict, "icon", string.Empty),
                iconName2 = DataFactoryHelper.GetDictionaryValue(dict, "icon2", string.Empty),
                iconName3 = DataFactoryHelper.GetDictionaryValue(dict, "icon3", string.Empty)
            };
        }

    }
}
