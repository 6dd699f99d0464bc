/*
 * Helpers for a favorite line watcher's daily time window and weekday flags.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Extensions
{
    public static class FavoriteLineWatcherExtensions
    {
        public static bool IsValid(this FavoriteLineWatcher watcher)
        {
            // Compares times of day only, and equal times count as valid, so a window crossing
            // midnight, e.g. 22:00 to 02:00, is invalid.
            return watcher.From.ToLocalTime().TimeOfDay <= watcher.To.ToLocalTime().TimeOfDay;
        }

        public static List<DayOfWeek> GetActiveDays(this FavoriteLineWatcher watcher)
        {
            // Days are added in Monday-to-Sunday order, one for each set flag; the list is empty
            // when none is set.
            List<DayOfWeek> days = new List<DayOfWeek>();
            if (watcher.Monday) days.Add(DayOfWeek.Monday);
            if (watcher.Tuesday) days.Add(DayOfWeek.Tuesday);
            if (watcher.Wednesday) days.Add(DayOfWeek.Wednesday);
            if (watcher.Thursday) days.Add(DayOfWeek.Thursday);
            if (watcher.Friday) days.Add(DayOfWeek.Friday);
            if (watcher.Saturday) days.Add(DayOfWeek.Saturday);
            if (watcher.Sunday) days.Add(DayOfWeek.Sunday);

            return days;
        }
    }
}
