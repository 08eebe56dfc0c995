using System;

public static class TimeSpanExtensions
{
	/// <summary>
	/// Remaining time as shown on the counters: "h:mm:ss", or "mm:ss" under an hour; a negative span
	/// shows as zero.
	/// </summary>
	public static string ToStringView(this TimeSpan span)
	{
		if (span < TimeSpan.Zero) span = TimeSpan.Zero;
		int hours = (int)span.TotalHours;
		if (0 < hours)
		{
			return string.Format("{0}:{1:D2}:{2:D2}", hours, span.Minutes, span.Seconds);
		}
		return string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
	}
}
