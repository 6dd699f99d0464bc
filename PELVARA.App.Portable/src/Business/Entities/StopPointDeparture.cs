/*
 * Copies the API's departure DTO into the app's StopPointDeparture by an explicit cast, converting
 * its line and each deviation and note through their own casts; a null DTO gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// One departure from a stop, with the deviations and notes that concern it.
    /// </summary>
    public class StopPointDeparture
    {
        public string IDGuid { get; set; }
        /// <summary>
        /// Null when the DTO's line is null, through Line's cast.
        /// </summary>
        public Line Line { get; set; }
        public string Area { get; set; }
        public DateTime DepartureDateTime { get; set; }
        public bool HasRealTimeDepartureDeviation { get; set; }
        public DateTime? RealTimeDepartureDateTime { get; set; }
        /// <summary>
        /// Both lists start empty, and the cast replaces a null DTO list with an empty one, so a
        /// cast departure has no null lists: a null Deviations gives zero items, three give three.
        /// </summary>
        public IList<Deviation> Deviations { get; set; } = new List<Deviation>();
        public IList<Note> Notes { get; set; } = new List<Note>();

        public static explicit operator StopPointDeparture(StopPointDepartureV4 json)
        {
            if (json == null) return null;
            return new StopPointDeparture
            {
                IDGuid = json.IDGuid,
                Line = (Line)json.Line,
                Area = json.Area,
                DepartureDateTime = json.DepartureDateTime,
                HasRealTimeDepartureDeviation = json.HasRealTimeDepartureDeviation,
                RealTimeDepartureDateTime = json.RealTimeDepartureDateTime,
                Deviations = json.Deviations?.Select(d => (Deviation)d).ToList() ?? new List<Deviation>(),
                Notes = json.Notes?.Select(n => (Note)n).ToList() ?? new List<Note>(),
            };
        }
    }
}
