/*
 * Shows the current main boss's tier, name and icon, refreshing whenever BossManager's boss number
 * changes.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;

public class MiddleBarBossInfo : MonoBehaviour {
	public Text bossNumberLabel;
	public Text bossNameLabel;
	public Image bossIcon;

	private int bossNumberLastUpdate = -1;

	void Start() {
		Refresh();
	}

	void Update() {
		if (bossNumberLastUpdate != BossManager.Instance.CurrentMainBossNumber) {
			bossNumberLastUpdate = BossManager.Instance.CurrentMainBossNumber;
			Refresh();
		}
	}

	void Refresh() {
		Boss boss = BossFactory.ByBossNumber(BossManager.Instance.CurrentMainBossNumber);

		// Ten bosses per tier: boss 23 shows tier 3, and 45 configured bosses give 4 tiers through
		// integer division.
		int bossTierForDisplay = Mathf.CeilToInt(boss.bossNumber / 10f);
		int totalBossTiers = BossConfigPrefab.Instance.Bosses.Count / 10;
		bossNumberLabel.text = "Boss " + bossTierForDisplay + "/" + totalBossTiers;

		bossNameLabel.text = boss.config.name;
		bossIcon.sprite = boss.SpriteIcon;
	}
}
