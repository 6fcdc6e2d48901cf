namespace Core.Model
{
	public static class BossFactory
	{
		/// <summary>
		/// A new Boss on every call; its state lives in the save's BossSaveData.
		/// </summary>
		public static Boss ByBossNumber(int bossNumber)
		{
			return new Boss(bossNumber);
		}
	}
}
