/*
 * Decides whether a traffic deviation should alert any active favorite line watcher. For each
 * active watcher and each deviation scope, the scope's lines are first matched against the
 * watcher's lines. Then each local calendar day the scope covers is checked against the watcher's
 * weekday flags and against its daily time window through IsWithinTimeBounds. The first scope that
 * passes all checks returns true; otherwise the result is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Extensions
{
    public static class DeviationExtensions
    {
        public static bool MatchesWatchers(this Deviation deviation, IList<FavoriteLineWatcher> watchers)
        {
            foreach (var watcher in watchers.Where(w => w.Active))
            {
                foreach (var scope in deviation.Scopes)
                {
                    var disturbances = scope.Lines
                        .Select(m => new WatchedLine() { LineNumber = m.LineNo, JourneyDirection = m.JourneyDirection }).ToList();
                    var watchedLines = watcher.WatchedLines
                        .Select(m => new WatchedLine() { LineNumber = m.LineNumber, JourneyDirection = m.JourneyDirection }).ToList();

                    if (disturbances.Where(disturbance => watchedLines.Any(watchedLine =>
                    {
                        // Direction only rules a line out when both sides give one and they
                        // differ; a null direction on either side matches any direction.
                        if (watchedLine.JourneyDirection != null
                            && disturbance.JourneyDirection != null
                            && watchedLine.JourneyDirection != disturbance.JourneyDirection)
                        {
                            return false;
                        }

                        return watchedLine.LineNumber == disturbance.LineNumber;
                    })).Any())
                    {
                        var activeDays = false;
                        // One weekday match with overlapping times is enough to mark the scope as
                        // relevant.
                        var localDays = GetLocalDays(scope);
                        foreach (var localDay in localDays)
                        {
                            var dayIsActive = false;
                            switch (localDay.DayOfWeek)
                            {
                                case DayOfWeek.Monday:
                                    if (watcher.Monday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Tuesday:
                                    if (watcher.Tuesday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Wednesday:
                                    if (watcher.Wednesday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Thursday:
                                    if (watcher.Thursday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Friday:
                                    if (watcher.Friday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Saturday:
                                    if (watcher.Saturday) dayIsActive = true;
                                    break;
                                case DayOfWeek.Sunday:
                                    if (watcher.Sunday) dayIsActive = true;
                                    break;
                            }

                            if (dayIsActive && IsWithinTimeBounds(scope, watcher, localDay))
                            {
                                activeDays = true;
                            }
                        }

                        if (!activeDays)
                        {
                            // Goes on to the watcher's next scope; the search ends only when every
                            // watcher and scope has been tried.
                            continue;
                        }

                        return true;
                    }
                }
            }

            return false;
        }


        public static List<DateTime> GetLocalDays(this DeviationScope scope)
        {
            List<DateTime> allDays = new List<DateTime>();

            // Each entry keeps the start's time of day, and the loop compares the date against the
            // full end time, so the end day is included. E.g. Mon 22:00 to Wed 06:00 yields Mon,
            // Tue and Wed at 22:00. The list is empty if the end falls before the start's date.
            for (DateTime day = scope.FromDateTime.ToLocalTime(); day.Date <= scope.ToDateTime.ToLocalTime(); day = day.AddDays(1))
                allDays.Add(day);

            return allDays;
        }

        /// <summary>
        /// Places the watcher's From and To on the given day, then runs an inclusive
        /// interval-overlap test against the whole scope span, not just that day's part of it.
        /// </summary>
        public static bool IsWithinTimeBounds(DeviationScope scope, FavoriteLineWatcher watcher, DateTime day)
        {
            var watcherFrom = watcher.From.ToLocalTime(day);
            var scopeTo = scope.ToDateTime.ToLocalTime();
            var scopeFrom = scope.FromDateTime.ToLocalTime();
            var watcherTo = watcher.To.ToLocalTime(day);

            if (watcherFrom <= scopeTo && scopeFrom <= watcherTo)
                return true;
            else
                return false;
        }
    }
}
