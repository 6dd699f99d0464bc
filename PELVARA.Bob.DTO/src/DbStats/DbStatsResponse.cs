/*
 * Statistics reply combining two kinds of data: per-collection stats with an overall size and
 * server name, and per-table info plus a helpfile summary that reuses BellaDbSummary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class DbStatsResponse
    {
        [DataMember(Name = "collectionStats")]
        [JsonPropertyName("collectionStats")]
        public IList<CollectionStats> CollectionStats { get; set; }

        [DataMember(Name = "sizeKB")]
        [JsonPropertyName("sizeKB")]
        public int SizeKB { get; set; }

        [DataMember(Name = "serverName")]
        [JsonPropertyName("serverName")]
        public string ServerName { get; set; }

        /// <summary>
        /// Declared as the concrete List type, unlike CollectionStats above, which uses IList.
        /// </summary>
        [DataMember(Name = "bellaDbTableInfo")]
        [JsonPropertyName("bellaDbTableInfo")]
        public List<BellaDbTableInfo> BellaDbTableInfo { get; set; }

        [DataMember(Name = "bellaDbHelpfileInfo")]
        [JsonPropertyName("bellaDbHelpfileInfo")]
        public BellaDbSummary BellaDbHelpfileInfo { get; set; }
    }
}
