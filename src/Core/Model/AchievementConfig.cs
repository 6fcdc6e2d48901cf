using UnityEngine;
using System.Collections.Generic;

namespace Core.Model
{
    /// <summary>
    /// Target per level: level 1 is baseValue, and levels 2 up to manualValues.Count+1 come from
    /// manualValues. Every later level is (previous + linearIncrease) * increaseMultiplier.
    /// Example: base 10, linear 5, multiplier 2, no manual values gives L2 = 30 and L3 = 70.
    /// </summary>
    [System.Serializable]
    public class AchievementConfig
    {
        // id used to connect with the database
        public string id;

        // title used for thie achievement page
        // ex: killing enemies
        public string title;

        // description of the achievement, with a{0} representing the value for level 1,  and a{1} representing value for next level
        // ex: kill {0} enemies to earn {1} gems
        public string description;

        // amount of gems inside the database
        public int gemReward;

        // path to the resource icon that shows on the achievement page
        public string iconPath;

        // value representing level 1, all values will be derived from this base
        public double baseValue;

        // the value to add to go from level 1 to level 2, before the multiplier
        public double linearIncrease;

        // the multiplier after the linearIncrease,  so for the second time, it is this
        // value added to the first value, then multiplied by this to get the third value, etc
        public double increaseMultiplier;

        // manual values can override the automatic values from above...values from manual values
        // will start at level 2, and then one after another, going up
        public List<double> manualValues;

        // max number of levels until this achivement is complete
        public int limit;

        // precalculated target values for the first 10 levels, so they are not
        // calculated again on every use
        public List<double> first10Values;



        #region Monobehavor function, no actual monobehavor in this class
        /// <summary>
        /// GetTargetValueForLevel never reads this cache, so the cache has to be rebuilt by calling
        /// this again after the config values change.
        /// </summary>
        public void BuildCache()
        {
            first10Values = new List<double>();
            for(int i=1;i<=10;i++) {
                first10Values.Add(GetTargetValueForLevel(i));
            }
        }
        #endregion

        #region functions
        // get the target value for a level, which is what needs to be reach in once here
        // so that the player can get the level reward
        public double GetTargetValueForLevel(int level)
        {
            if(hasManualValue(level)) {
                return getManualValue(level);
            }
            else {
                // Each call recomputes the whole chain back to the last manual level, so the cost
                // grows with the number of computed levels above it.
                double previousValue = GetTargetValueForLevel(level-1);
                return (previousValue + linearIncrease) * increaseMultiplier;
            }
        }

        // if the level is in excel file,  so it can override default
        bool hasManualValue(int level)
        {
            // Level 1 always counts as manual so that the recursion ends at baseValue; a level
            // below it does too, so it ends at getManualValue's 0 and warning.
            if(level <= 1) {
                return true;
            }
            else {
                if(manualValues == null) {
                    return false;
                }

                // level 2 starts at index 0, but we want the base value at the top, so
                // reduce by 2 to get the index that would contain a manual value
                int index = level - 2;
                // Example: with 3 manual values, levels 2 to 4 are manual and level 5 is the first
                // computed from the level before it.
                return index < manualValues.Count;
            }
        }

        // always call if hasManualOverride returns true, we'll load up the bse or the value in excel
        double getManualValue(int level)
        {
            // Levels of 0 or below give a target of 0 and log a warning.
            if(level <= 0) {
                Debug.LogWarning("attempt to get value for an achievment at an invalid level (<= 0), level " + level);
                return 0;
            }

            if(level == 1) {
                return baseValue;
            }

            double manualValue = 0;
            if(hasManualValue(level)) {
                // level 2 starts at index 0, but we want the base value at the top, so
                // reduce by 2 to get the index that would contain a manual value
                int index = level - 2;
                manualValue = manualValues[index];
            }

            return manualValue;
        }
        #endregion
    }
}
