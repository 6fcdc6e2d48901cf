namespace Core.Bot
{
	/// <summary>
	/// Settings for GameBotController. The defaults play three cash-ins of the shipped config at ten
	/// times game speed.
	/// </summary>
	[System.Serializable]
	public class GameBotConfig
	{
		// a session lasts a random whole number of seconds in this range
		public float minSessionLengthSeconds = 300;
		public float maxSessionLengthSeconds = 600;

		// seconds away between sessions, taken in turn by session count
		public float[] returnInternvalSeconds = new float[] { 300 };

		// once ammo is out: tap cycles per session, and punches per cycle
		public int maxTapCycles = 3;
		public int tapsPerTapCycle = 20;

		public int maxVideosPerSession = 3;

		// the bot finishes when the cycle number reaches this
		public int stopAtCycle = 3;

		// out of ammo with no purchase within this many seconds, the bot skips to the session's end
		public double maxWaitTimeForStall = 60;

		public float timeScale = 10;
	}
}
