/*
 * One database's name with its maximum and used size in kilobytes, both held as int, under
 * identical DataContract and JSON keys.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class BellaDbSummary
    {
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [DataMember(Name = "maxSizeKB")]
        [JsonPropertyName("maxSizeKB")]
        public int MaxSizeKB { get; set; }
        
        [DataMember(Name = "usedSizeKB")]
        [JsonPropertyName("usedSizeKB")]
        public int UsedSizeKB { get; set; }
    }
}
