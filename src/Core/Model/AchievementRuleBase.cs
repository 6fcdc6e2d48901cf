using UnityEngine;
using Core.Model;

namespace Core.Model
{
    // this implements the Rule pattern that is used for the achievements,
    // it will be able to calculate the player values and calulate appropriate
    // displays for the achievement panel
    //
    // Individual rules will be children that inherit this and implement the property 
    // below...only one common function is shared between them all
    public class AchievementRuleBase {
        public Achievement achievement;


        public AchievementRuleBase(Achievement a)
        {
            achievement = a;
        }

        #region overridables

        // get the Sprite (non-raw) from a resource folder,  or from a raw file path
        // may override this if the achievement does not have an icon path specified
        // in database
        public virtual UnityEngine.Sprite IconSprite {
            get { return ResourceDataManager.LoadSprite(config.iconPath); }
        }


        // the description for the achievement page,  default value is config
        // description with two strings inside ({0} and {1}) where the first string is
        // the level value for the player, the second string is the value needed
        // for complete progress on this achievement
        // may overrdie if the string formatting is different than {0} and {1} (ex: prepended dollar signs)
        public virtual string Description {
            get {
                return string.Format(config.description, PlayerValueFormatted, AchievementTargetFormatted);
            }
        }


        // the big thing that has to be overridden by every type of achievement, as it is what
        // the whole class was built on
        public virtual double PlayerValue {
            // A subclass without this override shows a value of 0 and logs a warning on every
            // read.
            get {
                Debug.LogWarning("Achievement class must override PlayerValue");
                return 0;
            }
        }


        // the percent from 0 to 1 that the player has achieved on this particular achivement
        // this is mostly a through for the progress bar that is displayed on the achievement
        // panel, the player values lent themselves to a common function for this
        public virtual double PlayerProgress {
            get {
                double target = achievement.targetValue;
                double current = PlayerValue;
                // A target of 0 or below gives 0 instead of dividing by zero. Example: 150 of 200
                // gives 0.75, and 300 of 200 is capped at 1. Only the upper bound is capped, so a
                // negative PlayerValue gives a negative result.
                double percent = target > 0 ? current / target : 0;

                // no more than 1...always 100% complete
                return Mathf.Min(1, (float)percent);
            }
        }
        #endregion

        #region private convenience
        public string PlayerValueFormatted {
            get { return NumberFormat.LetterSuffix(PlayerValue, 2); }
        }

        public string AchievementTargetFormatted {
            get { return NumberFormat.LetterSuffix(achievement.targetValue, 2); }
        }

        #region passthroughs
		// this way we can have shorter references inside children
        public AchievementConfig config {
            get { return achievement.achievementConfig; }
        }

        // this way we can have shorter references inside children
        public AchievementSaveData data {
            get { return achievement.saveData; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Placeholder for unmapped ids. A PlayerValue of -1 stays below any non-negative target, so
    /// IsUnclaimed stays false and the fixed text is shown.
    /// </summary>
    class AchievementNotYetImpelemented : AchievementRuleBase {
        public AchievementNotYetImpelemented(Achievement a) : base(a) {}
        public override double PlayerValue {
            get { return -1; }
        }

        public override string Description
        {
            get { return "COMING SOON!"; }
        }
    }
}
