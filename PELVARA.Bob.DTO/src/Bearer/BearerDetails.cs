/*
 * Describes one registered bearer: its id, type, token string, active flag, registration time,
 * optional last claim time and a list of timestamped metadata snapshots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Bearer
{
    [DataContract]
    public class BearerDetails
    {
        /// <summary>
        /// A long, unlike the int ids used in the other messages.
        /// </summary>
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public long Id { get; set; }

        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public BearerType Type { get; set; }

        [DataMember(Name = "token")]
        [JsonPropertyName("token")]
        public string Token { get; set; }

        [DataMember(Name = "active")]
        [JsonPropertyName("active")]
        public bool Active { get; set; }

        [DataMember(Name = "registered")]
        [JsonPropertyName("registered")]
        public DateTime Registered { get; set; }

        /// <summary>
        /// The wire name is claimed while the property is LastClaimed, so clients must send and
        /// read claimed. Because it is nullable, it may be missing or null.
        /// </summary>
        [DataMember(Name = "claimed")]
        [JsonPropertyName("claimed")]
        public DateTime? LastClaimed { get; set; }

        [DataMember(Name = "metadata")]
        [JsonPropertyName("metadata")]
        public List<BearerMetadataDetails> Metadata { get; set; }
    }
}
