using UnityEngine;
using Core.Event;
using Core.Model;

namespace Core.Model
{
    // foundational info for an achivement.   Once loaded from database, these should not change
    [System.Serializable]
    public class Achievement
    {
        // achievement info loaded from database
        public AchievementConfig achievementConfig;

        // player save data loaded from database
        public AchievementSaveData saveData;

        // the rule that tracks the player's progress towards the goal
        public AchievementRuleBase rule;



        #region functions
        // collect the level reward at whatever level it is at right now
        // returns true if collect was executed
        public bool Claim()
        {
            // Each call claims a single level. A player several levels ahead needs one call per
            // level, and every call pays the same gemReward.
            if (!IsUnclaimed) {
                return false;
            }

            GameDataManager.Instance.Data.IncrementGems(achievementConfig.gemReward, true);
            // Raising collectedLevel moves targetValue to the next level's target, which is what
            // ends IsUnclaimed for this level.
            saveData.collectedLevel++;

            AudioHelper.Play("gem_collect");

            return true;
        }
        #endregion

        #region convenience properties

        // whether this achievement has been complete, but not yet collected level reward
        public bool IsUnclaimed {
            get {
                return rule.PlayerValue >= targetValue;
            }
        }

        // the highest level whose target value the player has reached
        public int highestLevelPlayerEarned {
            get {
                int level = 0;
                bool reached = true;
                while(reached) {
                    level++;
                    double target = achievementConfig.GetTargetValueForLevel(level);
                    reached = playerValue >= target;
                }
                // The loop stops at the first level not reached. Example: levels 1 and 2 reached
                // but not 3 stops at 3 and returns 2.
                return Mathf.Max(0, level - 1);
            }
        }

        // passthrough
        public string id {
            get { return achievementConfig.id; }
        }

        //passthrough
        public double playerValue
        {
            get { return rule.PlayerValue; }
        }

        // passthrough
        public double targetValue {
            get {
                // collectedLevel is used directly as the level number for the current target.
                return achievementConfig.GetTargetValueForLevel(saveData.collectedLevel);
            }
        }

        // passthrough
        public string description {
            get {
                return rule.Description;
            }
        }

        // the going value for a progress bar, 0 = no progress, 1 = complete
        public float progress {
            get { return (float)rule.PlayerProgress; }
        }

        // passthrough
        public UnityEngine.Sprite IconSprite {
            get { return rule.IconSprite; }
        }
        #endregion
    }
}
