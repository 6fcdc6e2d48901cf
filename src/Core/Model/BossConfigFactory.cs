using UnityEngine;

namespace Core.Model
{
	public static class BossConfigFactory
	{
		/// <summary>
		/// Linear search that returns the first match. An unknown number logs a warning and returns
		/// null.
		/// </summary>
		public static BossConfig ByBossNumber(int bossNumber)
		{
			BossConfig config = BossConfigPrefab.Instance.Bosses.Find(b => b.bossNumber == bossNumber);
			if(config == null) {
				Debug.LogWarning("Attempt to lookup unknown BossConfig by number " + bossNumber);
			}
			return config;
		}
	}
}
