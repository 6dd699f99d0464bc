using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Formatters;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using Journey = PELVARA.App.Portable.Business.Entities.Journey;

namespace PELVARA.App.Portable.Extensions
{
    /// <summary>
    /// Keeps a favourite's departure, line watchers and deviations up to date.
    /// </summary>
    public static class FavoriteSyncExtensions
    {
        /// <summary>
        /// Takes the next departure the backend found for the favourite.
        /// </summary>
        public static void UpdateWithRealTimeInfo(this Favorite favorite, FavoriteInfoV3 info)
        {
            favorite.NextDeparture = info.DepartureDateTime;
            favorite.NextRealTimeDeparture = info.RealTimeDepartureDateTime;
            favorite.HasRealTimeDeviation = info.HasRealTimeDepartureDeviation;
            favorite.IsCancelled = info.IsCancelled;
            favorite.HasDeparture = info.DepartureDateTime > DateTime.MinValue;
            favorite.LastSync = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            favorite.FailedSearch = false;
        }

        /// <summary>
        /// How long the favourite's departure stays current: until it departs, at most
        /// FavoriteInfoMaxCacheMinutes, and never less than nothing.
        /// </summary>
        public static TimeSpan GetTimeUntilNextDepartureOrMaxTime(this Favorite favorite)
        {
            var max = TimeSpan.FromMinutes(Constants.Instance.FavoriteInfoMaxCacheMinutes);
            if (!favorite.HasDeparture) return max;
            var untilDeparture = favorite.NextDepartureWithRealTime() - TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            if (untilDeparture < TimeSpan.Zero) return TimeSpan.Zero;
            return untilDeparture < max ? untilDeparture : max;
        }

        /// <summary>
        /// Puts the user's position ("latitude_longitude") into the request for an end that is the
        /// user's position. Throws PermissionException when location is not allowed and
        /// FeatureNotEnabledException when no position is to be had.
        /// </summary>
        public static async Task AddMyLocationData(this FavoriteInfoRequestV4 request, Favorite favorite)
        {
            if (favorite.FromPointType != JourneyPointType.MyPosition && favorite.ToPointType != JourneyPointType.MyPosition) return;

            var location = await LocationHelper.Instance.GetLocationAsync().ConfigureAwait(false)
                ?? throw new FeatureNotEnabledException("No position available");
            var position = $"{location.Latitude.ToInvariantCultureString()}_{location.Longitude.ToInvariantCultureString()}";
            favorite.PositionUnavailable = false;
            if (favorite.FromPointType == JourneyPointType.MyPosition) request.FromId = position;
            if (favorite.ToPointType == JourneyPointType.MyPosition) request.ToId = position;
        }

        /// <summary>
        /// Searches again the lines of each line watcher whose lines are older than
        /// LineWatcherDaysToExpiration days: the journeys on each of its days from its start time.
        /// Returns true when any watcher got new lines.
        /// </summary>
        public static async Task<bool> UpdateLinesForWatchers(this Favorite favorite)
        {
            var now = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            var updated = false;
            foreach (var lineWatcher in favorite.LineWatchers.Where(w => w.LastSyncDate < now.AddDays(-Constants.Instance.LineWatcherDaysToExpiration)))
            {
                var model = new JourneySearchModel(true);
                model.UpdateModel(favorite);
                var lines = new List<WatchedLine>();
                foreach (var day in lineWatcher.GetActiveDays())
                {
                    model.SearchDate = TimeFormatter.GetNextWeekday(now.Date, day) + lineWatcher.From;
                    var search = await model.ToJourneySearchNew().ConfigureAwait(false);
                    var journeys = await JourneyOperations.SearchJourney(search).ConfigureAwait(false);
                    lines.AddRange(journeys.SelectMany(j => j.RouteLinks.Where(r => r.Line.LineNo != 0))
                        .Select(r => new WatchedLine { LineNumber = r.Line.LineNo, JourneyDirection = r.Line.JourneyDirection }));
                }
                lineWatcher.WatchedLines = lines
                    .GroupBy(l => new { l.LineNumber, l.JourneyDirection })
                    .Select(group => group.First())
                    .ToList();
                lineWatcher.LastSyncDate = now;
                updated = true;
            }
            return updated;
        }

        /// <summary>
        /// Keeps the deviations that concern the favourite's line watchers.
        /// </summary>
        public static Task AddMatchingDeviations(this Favorite favorite, IEnumerable<Deviation> deviations)
        {
            favorite.DeviationsMatchedByWatchers = deviations.Where(d => d.MatchesWatchers(favorite.LineWatchers)).ToList();
            favorite.HasDisturbance = favorite.DeviationsMatchedByWatchers.Any();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The journey in one line for logs: its key, from and to, and departure.
        /// </summary>
        public static string GetLoggingString(this Journey journey) =>
            journey == null
                ? "no journey"
                : $"{journey.JourneyKey} {journey.From?.Name} ({journey.From?.Id}) - {journey.To?.Name} ({journey.To?.Id}) {journey.DepartureDateTime.ToUtcString()}";
    }
}
