using System;

public static class DateTimeExtensions
{
	/// <summary>
	/// 1970-01-01 00:00 UTC; a server *_time added as seconds gives the UTC time.
	/// </summary>
	public static readonly DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Unix time in seconds, the unit of the server's *_time fields.
	/// </summary>
	public static int UnixTime(this DateTime time)
	{
		return (int)(time.ToUniversalTime() - unixEpoch).TotalSeconds;
	}

	/// <summary>
	/// A server *_time (Unix seconds) as a UTC time.
	/// </summary>
	public static DateTime EpochAddSeconds(this int seconds)
	{
		return unixEpoch.AddSeconds(seconds);
	}

	/// <summary>
	/// The time in the device's time zone.
	/// </summary>
	public static DateTime ConvertCurrent(this DateTime time)
	{
		return time.ToLocalTime();
	}
}
