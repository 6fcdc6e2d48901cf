/*
 * Fills the achievement list from all achievements, unclaimed first, and redraws whenever an
 * achievement is earned, subscribing on Start and unsubscribing on OnDestroy.
 */
using UnityEngine;

using System.Collections.Generic;
using Core.Model;
using Core.Event;

public class AchievementsList : UIListController<AchievementListItemUI, Achievement> {

	void Start() {
		EventDispatcher.AchievementEarned += OnAchievementEarned;
		Refresh();
	}

	void OnDestroy() {
		EventDispatcher.AchievementEarned -= OnAchievementEarned;
	}

	void OnAchievementEarned(Achievement a) {
		Refresh();
	}

	public override Achievement[] GetDataItems () {
		List<Achievement> list = AchievementFactory.AllAchievements;
		// Sorting to put unclaimed awards at top
		list.Sort (
			delegate(Achievement a, Achievement b) {
				// Unclaimed sorts before claimed and ties fall back to id order, so ids 4
				// unclaimed, 2 claimed and 1 claimed order as 4, 1, 2.
				if (a.IsUnclaimed && !b.IsUnclaimed) {
					return -1;
				} else if (!a.IsUnclaimed && b.IsUnclaimed) {
					return 1;
				} else {
					return a.id.CompareTo(b.id);
				}
			}
		);
		return list.ToArray ();
	}

	public override void RefreshDisplayItem (AchievementListItemUI displayItem, Achievement dataItem) {
		displayItem.achievement = dataItem;
		displayItem.Refresh();
	}
}
