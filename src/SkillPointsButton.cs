/*
 * HUD button that opens the skill points dialog and shows a badge with how many skills can be
 * upgraded. While the balance is above zero, Update recounts only every tenth frame and rewrites
 * the label only when that count changes. The badge is hidden when the balance is zero or no skill
 * is affordable.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

public class SkillPointsButton : MonoBehaviour
{
	public static SkillPointsButton Instance { get; protected set; }

	public Text badgeLabel;
	public GameObject badge;
	private int _skillsCouldAffordLastFrame;

	void Awake()
	{
		Instance = this;
	}
	
	public void OnButtonClick()
	{
		DialogManager.Instance.Show(DialogManager.Dialogs.SkillPointsDialog);
	}
	
	public void Hit()
	{
		GetComponent<HittableUI>().Hit();
	}

	void Update()
	{
		int balance = GameDataManager.Instance.Data.SkillsData.SkillPointBalance;
		if (balance > 0)
		{
			if (Time.frameCount % 10 == 0)
			{
				var skillsCanAffordUpgrade = GameDataQuery.CountSkillsCanAffordUpgrade;
				if (_skillsCouldAffordLastFrame != skillsCanAffordUpgrade)
				{
					badgeLabel.text = NumberFormat.LetterSuffix(skillsCanAffordUpgrade).Trim();
					_skillsCouldAffordLastFrame = skillsCanAffordUpgrade;
				}
				badge.SetActive(skillsCanAffordUpgrade > 0);
			}
		}
		else
		{
			badge.SetActive(false);
		}
	}
}
