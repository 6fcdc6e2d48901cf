/*
 * Level milestone rules for businesses: speed doubles at levels 10, 25 and 50, and profit
 * multiplies at every hundred and every thousand. The same milestones drive the upgrade
 * description text and the search for the next milestone level.
 */
using System;
using UnityEngine;

public class LevelBasedBusinessUpgrade
{

    public static double GetSpeedMultiplier(int level)
    {
        double multiplier = 1;

        // The thresholds stack, so level 30 gives 4 and any level from 50 up gives 8.
        if (level >= 10)
        {
            multiplier *= 2;
        }

        if (level >= 25)
        {
            multiplier *= 2;
        }

        if (level >= 50)
        {
            multiplier *= 2;
        }

        return multiplier;
    }


    /// <summary>
    /// Returns 1 below level 100. From 100 on, the result is 3 raised to the number of whole
    /// hundreds, so level 250 gives 9, times 2 raised to the number of whole thousands from 1000 on.
    /// </summary>
    public static double GetProfitMultiplier(int level)
    {
        double multiplier = 1;

        if (level >= 1000)
        {
            multiplier = Math.Pow(2, Mathf.FloorToInt(level / 1000f));
        }

        // 3x every 100 levels!
        if (level >= 100)
        {
            multiplier *= Math.Pow(3, Mathf.FloorToInt(level / 100f));
        }
        else
        {
            multiplier = 1;
        }

        return multiplier;
    }

    public static string GetDescriptionIfNewUpgrade(int level, bool includeAtLevel=true)
    {
        string description = string.Empty;

        // The checks run in this order, so a multiple of 1000 gets the 200% text rather than the
        // 300% one.
        if (level == 10 || level == 25 || level == 50)
        {
            description = "200% Speed boost";
        }
        else if (level >= 1000 && (level % 1000) == 0)
        {
            description = "200% Profit boost";
        }
        else if (level >= 100 && (level % 100) == 0)
        {
            description = "300% Profit boost";
        }

        if (description.Length > 0 && includeAtLevel)
            description += " at level " + level;

        return description;
    }


    public static double GetSpeedMultiplierIncreaseAtLevel(int level)
    {
        if (level == 10 || level == 25 || level == 50)
        {
            return 2;
        }
        // Returns 0, not 1, at levels that are not speed milestones.
        return 0;
    }


    public static int GetNextUpgradeLevel(int level)
    {
        int testLevel = level;
        bool foundUpgrade = false;

        // Scans at most 1000 levels ahead and returns the first one that has a milestone
        // description, e.g. 0 gives 10, 50 gives 100 and 120 gives 200.
        while (!foundUpgrade && testLevel < (level + 1000))
        {
            ++testLevel;
            string description = GetDescriptionIfNewUpgrade(testLevel);
            foundUpgrade = !string.IsNullOrEmpty(description);
        }
        return testLevel;
    }

}
