using System.Collections.Generic;

namespace Core.Model
{
    public class SkillFactory
    {


        // note: this "factory" uses a private Dictionary to cache every Skill
        // object that is constructed.  This produces a "safe" behavior when
        // the ById factory method is called.  If the ById function is
        // called with a string id, the underlying dictionary will be queried
        // for any entry.  If a match is found, it will be returned.  Otherwise
        // a new business object is constructed and returned.  In both cases,
        // it will guarantee that every caller will receive the SAME pointer.
        // THIS IS ABSOLUTELY CRITICAL since it allows us to persist the state
        // of this Skill to GameDataManager.
        protected static Dictionary<string, Skill> _skillLookupById = new Dictionary<string, Skill>();
        protected static List<Skill> _allSkillsCached = null;
        /// <summary>
        /// Keeps one Skill per id, created only when SkillConfigFactory finds a config. A null
        /// result is never cached, so the lookup is retried on the next call.
        /// </summary>
        public static Skill ById(string id)
        {

            Skill skill = null;
            if (_skillLookupById.ContainsKey(id))
            {
                skill = _skillLookupById[id];
            }
            else
            {
                SkillConfig config = SkillConfigFactory.ById(id);
                if (config != null)
                {
                    skill = new Skill(id);
                    _skillLookupById[id] = skill;
                }
            }

            

            return skill;
        }

        public static Skill BySkillType(SkillTypes skillType)
        {
            return ById(skillType.ToString());
        }



        /// <summary>
        /// Built once and reused until InvalidateCache. Skills whose config is missing are left
        /// out, so this list can be shorter than the prefab list.
        /// </summary>
        public static List<Skill> AllSkills
        {
            get
            {
                if (_allSkillsCached != null)
                {
                    return _allSkillsCached;
                }

                var skills = new List<Skill>();

                var skillConfigs = SkillConfigPrefab.Instance.Skills;
                foreach (var config in skillConfigs)
                {
                    Skill skill = ById(config.id);
                    if (skill != null)
                    {
                        skills.Add(skill);
                    }
                }

                _allSkillsCached = skills;
                return skills;
            }
        }


        /// <summary>
        /// Drops both caches, so later lookups create new Skill objects. Callers still holding the
        /// old instances keep using those.
        /// </summary>
        public static void InvalidateCache()
        {
            _skillLookupById.Clear();
            _allSkillsCached = null;
        }

    }
}
