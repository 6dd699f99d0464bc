/*
 * Per-collection statistics: name, document count, size in kilobytes and the time range of
 * entries.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.DbStats
{
    [DataContract]
    public class CollectionStats
    {
        /// <summary>
        /// The only member declared nullable; all the others are value types.
        /// </summary>
        [DataMember(Name = "collectionName")]
        [JsonPropertyName("collectionName")]
        public string? CollectionName { get; set; }

        [DataMember(Name = "nrDocuments")]
        [JsonPropertyName("nrDocuments")]
        public int NrDocuments { get; set; }

        [DataMember(Name = "sizeKB")]
        [JsonPropertyName("sizeKB")]
        public int SizeKB { get; set; }

        /// <summary>
        /// Both time bounds are non-nullable DateTimeOffset, so a missing value deserializes as
        /// default(DateTimeOffset) rather than null.
        /// </summary>
        [DataMember(Name = "oldestEntry")]
        [JsonPropertyName("oldestEntry")]
        public DateTimeOffset OldestEntry { get; set; }

        [DataMember(Name = "newestEntry")]
        [JsonPropertyName("newestEntry")]
        public DateTimeOffset NewestEntry { get; set; }
    }
}
