/*
 * Skill list that supplies its UIListController base with skill data and binds each SkillListItem
 * to one Skill.
 */
using DG.Tweening;
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SkillsList : UIListController<SkillListItem, Skill>
{
	void Start()
	{
		Refresh();
	}
	
	void OnDestroy()
	{
	}
	
	public override Skill[] GetDataItems()
	{
		// The factory cache is cleared first so current skill data is read. Skills with no id or
		// with type None are left out.
		SkillFactory.InvalidateCache();
		return SkillFactory.AllSkills.FindAll(s => !string.IsNullOrEmpty(s.id) && s.skillType != SkillTypes.None).ToArray();
	}

	public override void RefreshDisplayItem(SkillListItem displayItem, Skill dataItem)
	{
		displayItem.skill = dataItem;
		displayItem.Refresh();
	}
}
