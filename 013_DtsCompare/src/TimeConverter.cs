using System;

/// <summary>
/// Converts between time spans in ticks and in milliseconds, seconds or days.
/// </summary>
internal static class TimeConverter
{
	internal static long ConvertToMillis(long ticks)
	{
		return ticks / TimeSpan.TicksPerMillisecond;
	}

	internal static long ConvertMillisToTicks(long millis)
	{
		return millis * TimeSpan.TicksPerMillisecond;
	}

	internal static long ConvertToSeconds(long ticks)
	{
		return ticks / TimeSpan.TicksPerSecond;
	}

	internal static long ConvertSecondsToTicks(long seconds)
	{
		return seconds * TimeSpan.TicksPerSecond;
	}

	internal static long ConvertDaysToTicks(long days)
	{
		return days * TimeSpan.TicksPerDay;
	}
}
