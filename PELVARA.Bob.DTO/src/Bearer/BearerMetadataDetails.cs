/*
 * One timestamped metadata snapshot with free-form string keys and values in data.
 * BearerDetails.Metadata keeps a list of these.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bearer
{
    [DataContract]
    public class BearerMetadataDetails
    {
        [DataMember(Name = "timestamp")]
        [JsonPropertyName("timestamp")]
        public DateTime Timestamp { get; set; }

        [DataMember(Name = "data")]
        [JsonPropertyName("data")]
        public Dictionary<string, string> Data { get; set; }
    }
}
