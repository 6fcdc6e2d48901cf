/// <summary>
/// Units of a time interval, smallest first.
/// </summary>
public enum TimeIntervalType
{
	Second,
	Minute,
	Hour,
	Day
}
