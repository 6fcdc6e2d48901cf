using System.Collections.Generic;

namespace Core.Model
{
	public static class AchievementFactory
	{
		/// <summary>
		/// New Achievement objects in a new list on every access, in config order, each with its save
		/// record and rule.
		/// </summary>
		public static List<Achievement> AllAchievements
		{
			get {
				var achievements = new List<Achievement>();
				foreach(AchievementConfig config in AchievementConfigPrefab.Instance.Achievements) {
					var achievement = new Achievement();
					achievement.achievementConfig = config;
					achievement.saveData = AchievementSaveDataFactory.ById(config.id);
					achievement.rule = AchievementRuleFactory.FromAchievement(achievement);
					achievements.Add(achievement);
				}
				return achievements;
			}
		}

		public static List<Achievement> UnclaimedAchievements
		{
			get { return AllAchievements.FindAll(a => a.IsUnclaimed); }
		}
	}
}
