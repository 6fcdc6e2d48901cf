/*
 * List row for one skill. It shows the skill's icons, title, level, next-level description and
 * upgrade cost, and runs the upgrade when its button is clicked. The skill field is set from
 * outside and Refresh re-reads it. After a successful upgrade the parent SkillPointsDialog
 * refreshes every row, since the others' affordability can change as well.
 */
using DG.Tweening;
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class SkillListItem : MonoBehaviour
{
	public Skill skill;
	public Text titleLabel;
	public Text upgradeCostLabel;
	public Text levelLabel;
	public Text descriptionLabel;
	public Image icon1;
	public Image icon2;
	public Image icon3;
	public Button upgradeButton;

	public Vector3 messageOffset = new Vector3(-50, 0, 0);

	public SkillTypes skillType
	{
		get { return skill.skillType; }
	}

	void Start()
	{
		// A row bound to a skill with no id removes itself before it is ever filled in.
		if (string.IsNullOrEmpty(skill.id))
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			Refresh();
		}
	}
	
	void OnDestroy()
	{
		// OnUpgradeClicked reparents its messages under this row, so they are handed back to
		// FadingTextPool here rather than destroyed along with the row.
		var fadingTexts = this.GetComponentsInChildren<FadingText>();
		foreach(var t in fadingTexts)
		{
			FadingTextPool.Instance.Release(t);
		}
	}
	
	
	public void OnUpgradeClicked()
	{
		// The upgrade runs on the instance SkillFactory returns for this type, while Refresh reads
		// the skill field.
		var skill = SkillFactory.BySkillType(skillType);
		
		Debug.Log("Skill upgrade clicked for type: " + skillType);
		
		var success = skill.Upgrade();
		FadingText msg = null;
		if (success)
		{
			this.GetComponentInParent<SkillPointsDialog>().RefreshAllSkills();
			msg = FadingText.Show("Skill upgraded", upgradeButton.transform.position + messageOffset, UIColors.Instance.CashMessageColor);
		}
		else
		{
			msg = FadingText.Show("Need more reputation", upgradeButton.transform.position + messageOffset, UIColors.Instance.ErrorMessageColor);
		}
		AudioHelper.Play("upgrade_purchased");
		msg.transform.SetParent(transform, true);
		
		Refresh();
	}
	
	public void Refresh()
	{
		icon1.enabled = skill.config.iconSprite1 != null;
		if (icon1.enabled)
		{
			icon1.sprite = skill.config.iconSprite1;
		}
		
		icon2.enabled = skill.config.iconSprite2 != null;
		if (icon2.enabled)
		{
			icon2.sprite = skill.config.iconSprite2;
		}
		
		icon3.enabled = skill.config.iconSprite3 != null;
		if (icon3.enabled)
		{
			icon3.sprite = skill.config.iconSprite3;
		}
		
		var upgradeCost = skill.UpgradeCost;
		
		upgradeCostLabel.text = NumberFormat.LetterSuffix(upgradeCost);
		levelLabel.text = "Level " + skill.level;
		// Shows the text for the level an upgrade would reach; at level 3 it shows level 4's
		// description.
		descriptionLabel.text = skill.DescriptionForLevel(skill.level + 1);
		upgradeButton.interactable = skill.CanAffordUpgrade;
		titleLabel.text = skill.config.title;
	}
}
