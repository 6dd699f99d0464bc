/*
 * Deviation entity stored as a SQLite row keyed by the deviation's own id. Its scopes and links
 * are marked Ignore, so they live only in memory and are filled when converting a DeviationJsonV2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Deviation;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    public class Deviation
    {
        /// <summary>
        /// Both lists start empty, so callers can iterate or add to them without null checks.
        /// </summary>
        public Deviation()
        {
            this.Scopes = new List<DeviationScope>();
            this.Links = new List<DeviationLink>();
        }

        [PrimaryKey]
        public int Id { get; set; }
        public int Version { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DeviationSeverity Severity { get; set; }

        [Ignore] public IList<DeviationScope> Scopes { get; set; }
        [Ignore] public IList<DeviationLink> Links { get; set; }

        /// <summary>
        /// (internal use only) Konvertera DeviationJson till Deviation
        /// </summary>
        /// <param name="json"></param>
        public static explicit operator Deviation(DeviationJsonV2 json)
        {
            // Id is copied from the DTO rather than generated, which is why the primary key has no
            // AutoIncrement.
            if (json == null) return null;
            var c = new Deviation
            {
                Id = json.Id,
                Version = json.Version,
                Title = json.Title,
                Text = json.Text,
                Severity = json.Severity
            };
            // Missing Scopes or Links on the DTO become empty lists, never null, matching the
            // constructor's defaults. Each element goes through its own explicit conversion.
            c.Scopes = json.Scopes?.Select(s => (DeviationScope)s).ToList() ?? new List<DeviationScope>();
            c.Links = json.Links?.Select(s => (DeviationLink)s).ToList() ?? new List<DeviationLink>();
            return c;
        }
    }
}
