using System;

namespace PELVARA.App.Portable.Formatters;

public static class TimeFormatter
{
    public static string CalculateTravelTime(DateTime departureTime, DateTime arrivalTime)
    {
        // Partial minutes are truncated, and a negative span gives a negative value.
        return CalculateTravelTime((int)(arrivalTime - departureTime).TotalMinutes);
    }

    /// <summary>
    /// Example: 135 gives "2 {hourShort} 15 min"; 59 or less gives "59 min".
    /// </summary>
    public static string CalculateTravelTime(int minutes)
    {
        if (minutes > 59)
            return $"{minutes / 60} {Strings.hourShort} {minutes % 60} min";
        else
            return $"{minutes} min";
    }

    /// <summary>
    /// Gets the next weekday from start.
    /// </summary>
    /// <remarks>To get the next day use start.AddDays(1)</remarks>
    public static DateTime GetNextWeekday(DateTime start, DayOfWeek day)
    {
        // The (... + 7) % 7 ensures we end up with a value in the range [0, 6]
        int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;
        // Returns start itself when it already falls on the given day. The time of day is kept.
        return start.AddDays(daysToAdd);
    }
}
