/*
 * Serializable static definition of an item, holding its display, multiplier, power and gem cost
 * data; an item counts as craftable exactly when craftedDeckId is non-empty.
 */
using System;
using Core.Event;
using UnityEngine;

namespace Core.Model
{
    [Serializable]
    public class ItemConfig
    {
        public string id;
        public string name;
        public string businessId;
        public double profitMultiplier;
        public double speedMultiplier;
        public double costMultiplier;
        public string imageName;
        public string description;
        public double power;
        public double powerPct;
        public int sortOrder;

        public string craftedDeckId;
        public bool isCrafted
        {
            get { return !string.IsNullOrEmpty(craftedDeckId); }
        }
        public int gemCost;

    }
}
