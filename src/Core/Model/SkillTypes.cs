/*
 * Enumerates the skill kinds a player can have.
 */
using System;
using Core.Event;

namespace Core.Model
{
    [Serializable]
    public enum SkillTypes
    {
        /// <summary>
        /// None comes first, so it is the zero value and a default-initialized field reads as no
        /// skill.
        /// </summary>
        None,
        AmmoMax,
        AmmoPerRecharge,
        WeaponDamage,
        IncomeMultiplier,
        AmmoFromAds,
        CashFromAds,
        GemsFromAds,
        PunchDamage,
        CashFromRockets,
        CashFromBullets,
        CashFromPunch,
        AmmoFromTrucks,
        CashFromTrucks
    }
}
