/*
 * Stats dialog that fills its labels once in Awake from saved data and keeps only play time
 * updated each frame. Its derived values match SkillPointsDialog, except that counts are printed
 * as plain numbers and the multiplier text is not trimmed.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class StatsDialog : Dialog
{
	public static StatsDialog Instance;
	
	public Text cycleNumberLabel;
	public Text levelUpMultiplier;
	public Text timeSpentPlaying;
	public Text totalAmmoSpentLabel;
	public Text highestBossKilledLabel;
	public Text totalBossesKilledLabel;
	public Text totalHenchmenKilledLabel;
	
	public Text highestBusinessLevelLabel;
	public Text businessUpgradeTotalLabel;

	void Awake()
	{
		// Awake reads GameDataManager and GameCycleManager, so both must exist before this dialog
		// is created.
		Instance = this;
		cycleNumberLabel.text = "" + (GameDataManager.Instance.Data.CycleNumber + 1);
		levelUpMultiplier.text = "x" + incomeMultiplier;
		totalAmmoSpentLabel.text = "" + GameDataManager.Instance.Data.FightSaveData.TotalStaminaSpent;
		highestBossKilledLabel.text = "" + Mathf.FloorToInt(GameDataManager.Instance.Data.FightSaveData.HighestBossNumberKilled / 10f);
		
		totalBossesKilledLabel.text = "" + totalNonHenchmenBossesKilled;
		totalHenchmenKilledLabel.text = "" + (GameDataManager.Instance.Data.FightSaveData.TotalBossesKilled - totalNonHenchmenBossesKilled);
		highestBusinessLevelLabel.text = "" + GameDataManager.Instance.Data.HighestBusinessLevelAllSessions;
		businessUpgradeTotalLabel.text = "" + GameDataManager.Instance.Data.BusinessLevelUpsPurchasedTotal;
	}

	void Update()
	{
		timeSpentPlaying.text = TimeHelper.IntervalToCompactString2(
			GameDataManager.Instance.Data.GameplayTime,
			TimeIntervalType.Minute);
	}

	public double totalNonHenchmenBossesKilled
	{
		get
		{
			// 25 kills give 2 here, leaving 23 counted as henchmen.
			return Mathf.Floor(GameDataManager.Instance.Data.FightSaveData.TotalBossesKilled / 10);
		}
	}

	public string incomeMultiplier
	{
		get
		{
			if (GameCycleManager.Instance.ProfitMultiplier > 1)
			{
				if (GameCycleManager.Instance.ProfitMultiplier > 10)
				{
					return NumberFormat.LetterSuffix(GameCycleManager.Instance.ProfitMultiplier);
				}
				else
				{
					return GameCycleManager.Instance.ProfitMultiplier.ToString("N1");
				}
			}
			return "0";
		}
	}
}
