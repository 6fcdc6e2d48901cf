/*
 * Pairs static skill configuration with the player's saved level. SkillConfig maps its id onto a
 * SkillTypes value, and Skill reads its level from SkillsSaveData each time, so it keeps no level
 * of its own. Upgrade checks the cost against the skill point balance, raises the level and spends
 * the points. ValueIncreaseForLevel and DescriptionForLevel turn a level into the bonus and its
 * display text.
 */
using System;
using UnityEngine;
using Core.Model;
using System.Collections.Generic;

namespace Core.Model
{
	[Serializable]
	public class SkillConfig
	{
		public string id;
		public string title;
		public string descriptionFormat;
		public double valueIncrease;
		public float costLinear;
		public float costExponent;

		public string iconName1;
		public string iconName2;
		public string iconName3;

		/// <summary>
		/// Cached after the first read. The id must be the name of a SkillTypes member for the
		/// parse.
		/// </summary>
		protected SkillTypes? _skillType;
		public SkillTypes skillType
		{
			get {
				if(!_skillType.HasValue){
					_skillType = DataFactoryHelper.EnumFromString<SkillTypes>(id);
				}
				return _skillType.Value;
			}
		}

		/// <summary>
		/// An empty icon name gives null; otherwise the sprite is loaded through
		/// ResourceDataManager on every read.
		/// </summary>
		public Sprite iconSprite1 { get { return string.IsNullOrEmpty(iconName1) ? null : ResourceDataManager.LoadSprite(iconName1); } }
		public Sprite iconSprite2 { get { return string.IsNullOrEmpty(iconName2) ? null : ResourceDataManager.LoadSprite(iconName2); } }
		public Sprite iconSprite3 { get { return string.IsNullOrEmpty(iconName3) ? null : ResourceDataManager.LoadSprite(iconName3); } }
	}

	[Serializable]
	public class Skill
	{
		public SkillConfig config;

		public SkillTypes skillType;

		public Skill(string id)
		{
			// get our config
			config = SkillConfigFactory.ById(id);
			skillType = config.skillType;
		}

		public string id { get { return config.id; } }
		public int level { 
			get {
				return GameDataQuery.Data.SkillsData.GetSkillLevel(config.skillType);
			}
		}

		public double CurrentValueIncrease { get { return ValueIncreaseForLevel(level); } }
		public int CurrentValueIncreaseInt { get { return Mathf.RoundToInt((float)CurrentValueIncrease); } }
		public bool CanAffordUpgrade { get { 
			var skillsSaveData = GameDataQuery.Data.SkillsData;
			return skillsSaveData.SkillPointBalance >= UpgradeCost; 
		} }
		public int UpgradeCost { get { 
				// Example with costLinear 3 and costExponent 2: level 2 costs floor(2*3 + 2^2) =
				// 10.
				return Mathf.FloorToInt(level * config.costLinear + Mathf.Pow(level, config.costExponent));
			} 
		}

		public bool Upgrade()
		{
			if (CanAffordUpgrade)
			{
				var skillPointCost = UpgradeCost;

				var skillsSaveData = GameDataQuery.Data.SkillsData;
				// A skill with no entry is at the implied level 1, so it is stored as 1 and the
				// increment then takes it to 2.
				if (!skillsSaveData.SkillLevels.ContainsKey(skillType))
				{
					skillsSaveData.SkillLevels[skillType] = 1;
				}

				skillsSaveData.SkillLevels[skillType]++;
				skillsSaveData.SkillPointBalance -= skillPointCost;

				// level is read again here, so the event logs the new level.
				PlayerTrackingManager.Instance.LogEvent("SkillUpgraded", new Dictionary<string, object>(){
					{"Skill", id},
					{"SkillLevel", level},
					{"SkillPointsSpent", skillPointCost}
				});

				// Only these two skill types invalidate every business after an upgrade.
				if (skillType == SkillTypes.IncomeMultiplier || skillType == SkillTypes.CashFromPunch)
				{
					var businesses = BusinessFactory.AllBusinesses;
					foreach (Business b in businesses)
					{
						b.Invalidate();
					}
				}

				return true;
			}
			return false;
		}

		public double ValueIncreaseForLevel(int lvl)
		{
			// Level 1 and below give no bonus, and each level above adds valueIncrease. With 0.05,
			// level 3 gives 0.1.
			if (lvl <= 1)
			{
				return 0;
			}
			else
			{
				return config.valueIncrease * (lvl - 1);
			}
		}

		public string DescriptionForLevel(int lvl)
		{
			string val = string.Empty;
			switch (skillType)
			{
				// These types show the bonus as a rounded whole count.
				case SkillTypes.AmmoMax:
				case SkillTypes.AmmoPerRecharge:
				case SkillTypes.AmmoFromAds:
				case SkillTypes.GemsFromAds:
					val = NumberFormat.LetterSuffix(Mathf.RoundToInt((float)ValueIncreaseForLevel(lvl)), 0).Trim();
					break;
				default:
					// Other types are fractions shown as percents: 0.1 becomes 10 before it is
					// placed into descriptionFormat.
					val = NumberFormat.LetterSuffix(ValueIncreaseForLevel(lvl) * 100, 0).Trim();
					break;
			}
			return string.Format(config.descriptionFormat, val);
		}
	}
}
