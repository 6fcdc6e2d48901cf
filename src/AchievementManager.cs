/*
 * Counts unclaimed achievements every tenth frame and announces newly earned levels with a sound,
 * a top message and an achievement-earned event. The list comes from AchievementFactory in Start
 * and is reloaded whenever the game config update event fires. Instance is set in Awake so other
 * code can read UnclaimedAchievementsCount.
 */
using UnityEngine;
using Core.Model;
using System.Collections.Generic;
using Core.Event;

public class AchievementManager : MonoBehaviour
{
	public static AchievementManager Instance { get; protected set; }
	private List<Achievement> AllAchievements = new List<Achievement>();
	
	private void Awake() {
		AchievementManager.Instance = this;
	}
	
	private void Start() {
		this.AllAchievements = AchievementFactory.AllAchievements;

		EventDispatcher.GameConfigUpdated += OnGameConfigUpdated;
	}
	
	private void OnDestroy() {
		EventDispatcher.GameConfigUpdated -= OnGameConfigUpdated;
	}

	private void OnGameConfigUpdated()
	{
		this.AllAchievements = AchievementFactory.AllAchievements;
	}

	public int UnclaimedAchievementsCount
	{
		get; protected set;
	}

	private void Update()
	{
		// Skips frames not divisible by 10, so the count can lag by up to nine frames.
		if(Time.frameCount % 10 != 0)
			return;

		UnclaimedAchievementsCount = 0;
		foreach(var a in AllAchievements)
		{
			if(a.IsUnclaimed) {
				UnclaimedAchievementsCount++;

				var earnedLevel = a.highestLevelPlayerEarned;

				if(a.saveData.notifiedPlayerLevel < earnedLevel) {
					AudioHelper.Play("cash_collected");
					TopMessageManager.ShowMessage("<size=35><color='#00f148'>Achievement Unlocked!</color></size>\n<size=30><color=white>" + a.description + "</color></size>");
				}

				//just let the player know that there is something to collect
				if(a.saveData.notifiedPlayerLevel < earnedLevel) {
					// Recording the earned level makes the sound, message and event fire once per
					// new level, not on every poll.
					a.saveData.notifiedPlayerLevel = earnedLevel;
					EventDispatcher.TriggerAchievementEarned(a);
				}
			}
		}
	}
}
