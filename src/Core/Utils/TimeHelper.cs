global using TimeHelper = Core.Utils.TimeHelper;
using System;
using System.Collections.Generic;
using Core.Bot;
using UnityEngine;

namespace Core.Utils
{
	/// <summary>
	/// Game time in Unix seconds. Now stays the same until the next Tick, so one frame reads one
	/// time. While the game's bot runs, Now is the bot's own simulated clock.
	/// </summary>
	public static class TimeHelper
	{
		// Whole seconds, so frame times add to it alike on every run.
		static readonly double startTimestamp = Math.Floor(ToTimestamp(DateTime.UtcNow));
		static double now;
		static bool ticked;

		public static double Now {
			get {
				if (GameBotController.IsBotExecuting) {
					return GameBotController.Instance.BotTime;
				}
				if (!ticked) {
					Tick();
				}
				return now;
			}
		}

		/// <summary>
		/// The clock runs from the wall-clock time at launch on the engine's unscaled frame time.
		/// </summary>
		public static void Tick()
		{
			now = startTimestamp + Time.unscaledTime;
			ticked = true;
		}

		public static double ToTimestamp(DateTime time)
		{
			return (time.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
		}

		public static double TimeSince(double timestamp)
		{
			return Now - timestamp;
		}

		/// <summary>
		/// The interval in its largest whole unit, e.g. "3s", "1.5m", "2h".
		/// </summary>
		public static string IntervalToShortestString2(double seconds)
		{
			if (seconds < 60) return seconds.ToString("0.#") + "s";
			if (seconds < 3600) return (seconds / 60).ToString("0.#") + "m";
			if (seconds < 86400) return (seconds / 3600).ToString("0.#") + "h";
			return (seconds / 86400).ToString("0.#") + "d";
		}

		/// <summary>
		/// Non-zero units down to smallest, e.g. "1d 3h 5m"; "0m" when all are zero.
		/// </summary>
		public static string IntervalToCompactString2(double seconds, TimeIntervalType smallest)
		{
			var parts = new List<string>();
			foreach (var part in Split(seconds, smallest)) {
				parts.Add(part.Value + Letters[(int)part.Key]);
			}
			return parts.Count > 0 ? string.Join(" ", parts) : "0" + Letters[(int)smallest];
		}

		/// <summary>
		/// Clock style: "45", "1:05", "2:01:05".
		/// </summary>
		public static string IntervalToDigital(double seconds)
		{
			long total = (long)Math.Floor(seconds);
			if (total >= 3600) return string.Format("{0}:{1:00}:{2:00}", total / 3600, total % 3600 / 60, total % 60);
			if (total >= 60) return string.Format("{0}:{1:00}", total / 60, total % 60);
			return total.ToString();
		}

		/// <summary>
		/// E.g. "30 seconds", "2 minutes", "1 hour 30 minutes".
		/// </summary>
		public static string IntervalToFullWords(double seconds)
		{
			var parts = new List<string>();
			foreach (var part in Split(seconds, TimeIntervalType.Second)) {
				parts.Add(part.Value + " " + Words[(int)part.Key] + (part.Value == 1 ? "" : "s"));
			}
			return parts.Count > 0 ? string.Join(" ", parts) : "0 seconds";
		}

		static readonly string[] Letters = { "s", "m", "h", "d" };
		static readonly string[] Words = { "second", "minute", "hour", "day" };
		static readonly long[] UnitSeconds = { 1, 60, 3600, 86400 };

		/// <summary>
		/// The non-zero whole units of the interval, largest first, down to smallest.
		/// </summary>
		static List<KeyValuePair<TimeIntervalType, long>> Split(double seconds, TimeIntervalType smallest)
		{
			var parts = new List<KeyValuePair<TimeIntervalType, long>>();
			long left = (long)Math.Floor(seconds);
			for (int unit = (int)TimeIntervalType.Day; unit >= (int)smallest; unit--) {
				long count = left / UnitSeconds[unit];
				left -= count * UnitSeconds[unit];
				if (count > 0) {
					parts.Add(new KeyValuePair<TimeIntervalType, long>((TimeIntervalType)unit, count));
				}
			}
			return parts;
		}
	}
}
