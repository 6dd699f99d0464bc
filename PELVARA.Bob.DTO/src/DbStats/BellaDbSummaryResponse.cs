/*
 * Wraps a list of BellaDbSummary entries under the key dbSummaries; the list is null unless a
 * caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class BellaDbSummaryResponse
    {
        [DataMember(Name = "dbSummaries")]
        [JsonPropertyName("dbSummaries")]
        public IList<BellaDbSummary> DbSummaries { get; set; }
    }
}
