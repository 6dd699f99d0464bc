/*
 * Saved journey favorite: the from and to points, direction and name are SQLite columns, while
 * traffic types, departure status, position and line watchers are ignored by SQLite and live only
 * in memory. EqualSearch decides whether two favorites describe the same search, and IsEqual
 * whether the name or watchers differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    public class Favorite
    {
        /// <summary>
        /// Starts with an empty name, an empty image URL and an empty traffic type list, so
        /// EqualSearch and IsEqual can read them on a new instance without null checks.
        /// </summary>
        public Favorite()
        {
            Name = string.Empty;
            ImageUrl = string.Empty;
            TrafficTypeIds = new List<int>();
        }

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public string FromName { get; set; }
        public JourneyPointType FromPointType { get; set; }
        public string FromPoint { get; set; }
        public string ToName { get; set; }
        public JourneyPointType ToPointType { get; set; }
        public string ToPoint { get; set; }
        public Direction Direction { get; set; }
        /// <summary>
        /// Declares the name column with a maximum length of 20.
        /// </summary>
        [SQLite.MaxLength(20)]
        public string Name { get; set; }
        public string ImageUrl { get; set; }

        [SQLite.Ignore]
        public List<int> TrafficTypeIds { get; set; }

        [SQLite.Ignore]
        public bool IsCancelled { get; set; }
        [SQLite.Ignore]
        public DateTime NextDeparture { get; set; }
        [SQLite.Ignore]
        public DateTime? NextRealTimeDeparture { get; set; }

        [SQLite.Ignore]
        public bool HasRealTimeDeviation { get; set; }

        [SQLite.Ignore]
        public bool HasDisturbance { get; set; }

        [SQLite.Ignore]
        public bool HasDeparture { get; set; }

        [SQLite.Ignore]
        public DateTime LastSync { get; set; }

        [SQLite.Ignore]
        public Location Position { get; set; }
        [SQLite.Ignore]
        public bool PositionUnavailable { get; set; }
        [SQLite.Ignore]
        public bool FailedSearch { get; set; }

        [SQLite.Ignore]
        public List<Deviation> DeviationsMatchedByWatchers { get; set; } = new List<Deviation>();

        [SQLite.Ignore]
        public List<FavoriteLineWatcher> LineWatchers { get; set; } = new List<FavoriteLineWatcher>();

        /// <summary>
        /// Same search means equal points and point types and the same traffic types in any order,
        /// checked by count and then membership, so traffic types {3,5} match {5,3}; name,
        /// direction and watchers are not compared.
        /// </summary>
        public bool EqualSearch(Favorite other)
        {
            if (FromPoint != other.FromPoint)
                return false;
            if (FromPointType != other.FromPointType)
                return false;
            if (ToPoint != other.ToPoint)
                return false;
            if (ToPointType != other.ToPointType)
                return false;
            if (TrafficTypeIds.Count != other.TrafficTypeIds.Count)
                return false;

            var allTrafficTypeIsolatedMatch = true;
            foreach (var tt in TrafficTypeIds)
            {
                if (!other.TrafficTypeIds.Contains(tt))
                    allTrafficTypeIsolatedMatch = false;
            }

            if (!allTrafficTypeIsolatedMatch)
                return false;


            return true;
        }

        /// <summary>
        /// Returns true when the trimmed names differ, or when a watcher in this favorite has no
        /// same-Id watcher in otherFavorite or reports changes against it; watchers present only in
        /// otherFavorite are not looked at.
        /// </summary>
        public bool IsEqual(Favorite otherFavorite)
        {

            //Use trim so that names differing only in surrounding whitespace are treated as the same
            if (Name.Trim() != otherFavorite.Name.Trim())
                return true;

            foreach (var newWatcher in LineWatchers)
            {
                var oldWatcher = otherFavorite.LineWatchers.FirstOrDefault(x => x.Id == newWatcher.Id);
                if (oldWatcher == null || oldWatcher.HasChanges(newWatcher))
                    return true;
            }

            return false;
        }
    }
}
