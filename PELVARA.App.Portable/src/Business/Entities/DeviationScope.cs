/*
 * Time window of a deviation, together with the stops and lines it affects. It is stored as its
 * own SQLite row linked by DeviationId, while the stop and line lists are kept in memory only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.Api.DTO.Deviation;
using SQLite;

namespace PELVARA.App.Portable.Business.Entities
{
    public class DeviationScope
    {
        /// <summary>
        /// Both lists default to empty, so a scope built without the conversion can still be
        /// iterated.
        /// </summary>
        public DeviationScope()
        {
            this.Stops = new List<DeviationScopeStop>();
            this.Lines = new List<DeviationScopeLine>();
        }

        [PrimaryKey, AutoIncrement] public int Id { get; set; }
        public int DeviationId { get; set; }
        public DateTime FromDateTime { get; set; }
        public DateTime ToDateTime { get; set; }
        [Ignore] public IList<DeviationScopeStop> Stops { get; set; }
        [Ignore] public IList<DeviationScopeLine> Lines { get; set; }

        /// <summary>
        /// (internal use only) Konvertera DeviationScopeJson till DeviationScope
        /// </summary>
        /// <param name="json"></param>
        public static explicit operator DeviationScope(DeviationScopeJsonV2 json)
        {
            if (json == null) return null;
            var c = new DeviationScope
            {
                FromDateTime = json.FromDateTime,
                ToDateTime = json.ToDateTime
            };
            // Missing Stops or Lines become empty lists. Id and DeviationId stay 0 because the DTO
            // provides neither.
            c.Stops = json?.Stops?.Select(s => (DeviationScopeStop)s).ToList() ?? new List<DeviationScopeStop>();
            c.Lines = json?.Lines?.Select(l => (DeviationScopeLine)l).ToList() ?? new List<DeviationScopeLine>();
            return c;
        }
    }
}
