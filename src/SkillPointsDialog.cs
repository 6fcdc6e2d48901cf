/*
 * Skill points dialog showing the reputation balance through a SpinValueLabel, plus lifetime
 * statistics. Update pushes the balance, play time and every stat each frame, so the labels follow
 * saved data while the dialog is open. RefreshAllSkills lets a list row make every SkillListItem
 * below re-read its cost and affordability.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPointsDialog : Dialog
{
	public SpinValueLabel skillPointBalanceLabel;
	public Text cycleNumberLabel;
	public Text levelUpMultiplier;
	public Text timeSpentPlaying;
	public Text totalAmmoSpentLabel;
	public Text highestBossKilledLabel;
	public Text totalBossesKilledLabel;
	public Text totalHenchmenKilledLabel;
	public Text highestBusinessLevelLabel;
	public Text businessUpgradeTotalLabel;
	public Text punchDamageLabel;

	void Start()
	{
		RefreshStats();
	}

	void Update()
	{
		skillPointBalanceLabel.TargetValue = GameDataManager.Instance.Data.SkillsData.SkillPointBalance;
		timeSpentPlaying.text = TimeHelper.IntervalToCompactString2(
			GameDataManager.Instance.Data.GameplayTime,
			TimeIntervalType.Minute);
		RefreshStats();
	}
	
	public void RefreshAllSkills()
	{
		var skillListItems = GetComponentsInChildren<SkillListItem>();
		foreach(var i in skillListItems)
		{
			i.Refresh();
		}
	}
	
	public void RefreshStats()
	{
		// CycleNumber is shown one-based, so a stored 0 reads as 1.
		cycleNumberLabel.text = "" + (GameDataManager.Instance.Data.CycleNumber + 1);
		levelUpMultiplier.text = "x " + incomeMultiplier;
		totalAmmoSpentLabel.text = NumberFormat.LetterSuffix(GameDataManager.Instance.Data.FightSaveData.TotalStaminaSpent);
		// The boss number is divided by ten and floored, so 47 shows 4.
		highestBossKilledLabel.text = "" + Mathf.FloorToInt(GameDataManager.Instance.Data.FightSaveData.HighestBossNumberKilled / 10f);
		
		totalBossesKilledLabel.text = "" + totalNonHenchmenBossesKilled;
		// Henchmen are whatever remains of TotalBossesKilled after the tenth counted as bosses: 37
		// kills give 3 bosses and 34 henchmen.
		totalHenchmenKilledLabel.text = "" + (GameDataManager.Instance.Data.FightSaveData.TotalBossesKilled - totalNonHenchmenBossesKilled);
		highestBusinessLevelLabel.text = "" + GameDataManager.Instance.Data.HighestBusinessLevelAllSessions;
		businessUpgradeTotalLabel.text = NumberFormat.LetterSuffix(GameDataManager.Instance.Data.BusinessLevelUpsPurchasedTotal);
		
		punchDamageLabel.text = NumberFormat.LetterSuffix(FightDataManager.Instance.PlayerPunchStrength);
	}

	public override bool ClickOutsideCloses
	{
		get { return true; }
	}

	public override bool UseScreenOverlay
	{
		get { return true; }
	}

	public override bool UseShowAnimation
	{
		get { return true; }
	}

	public double totalNonHenchmenBossesKilled
	{
		get
		{
			return Mathf.Floor(GameDataManager.Instance.Data.FightSaveData.TotalBossesKilled / 10);
		}
	}
	
	public string incomeMultiplier
	{
		get
		{
			// Multipliers above 10 use letter-suffix format, those above 1 up to 10 show one
			// decimal (2.5 gives "2.5"), and anything at or below 1 shows "0".
			if (GameCycleManager.Instance.ProfitMultiplier > 1)
			{
				if (GameCycleManager.Instance.ProfitMultiplier > 10)
				{
					return NumberFormat.LetterSuffix(GameCycleManager.Instance.ProfitMultiplier).Trim();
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
