using System;

/// <summary>
/// A repeating timer of duration seconds, counted from startTime (TimeHelper.Now). A startTime of
/// 0 or below means not started.
/// </summary>
public class TimedEvent
{
	public double startTime;
	public double duration;

	public bool hasStarted {
		get { return startTime > 0; }
	}

	public void StartTimer()
	{
		startTime = TimeHelper.Now;
	}

	public void Stop()
	{
		startTime = -1;
	}

	/// <summary>
	/// Durations elapsed since the start, with the fraction of the current one.
	/// </summary>
	public double elapsedCount {
		get { return hasStarted && duration > 0 ? (TimeHelper.Now - startTime) / duration : 0; }
	}

	public int elapsedCountFloor {
		get { return (int)Math.Floor(elapsedCount); }
	}

	/// <summary>
	/// Whole seconds left in the current duration; the full duration when not started.
	/// </summary>
	public double secondsUntilNextCount {
		get { return hasStarted ? Math.Floor(duration - (TimeHelper.Now - startTime) % duration) : duration; }
	}
}
