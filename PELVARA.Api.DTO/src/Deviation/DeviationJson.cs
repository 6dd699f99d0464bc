/*
 * Deprecated wire shape of a traffic deviation: id and version, title and text, a severity, and
 * lists of time-bounded scopes and of links. Each property carries the same camel-case name for
 * the DataContract serializer and for System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    [Obsolete("This has been deprecated. Use DeviationJsonV2 instead.")]
    public class DeviationJson
    {
        /// <summary>
        /// Both lists start empty, so a newly built object holds no null collections unless a
        /// caller or deserializer sets them.
        /// </summary>
        public DeviationJson()
        {
            Scopes = new List<DeviationScopeJson>();
            Links = new List<DeviationLinkJson>();
        }

        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "version")]
        [JsonPropertyName("version")]
        public int Version { get; set; }

        [DataMember(Name = "scopes")]
        [JsonPropertyName("scopes")]
        public IList<DeviationScopeJson> Scopes { get; set; }

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [DataMember(Name = "text")]
        [JsonPropertyName("text")]
        public string Text { get; set; }

        [DataMember(Name = "severity")]
        [JsonPropertyName("severity")]
        public DeviationSeverity Severity { get; set; }

        [DataMember(Name = "links")]
        [JsonPropertyName("links")]
        public IList<DeviationLinkJson> Links { get; set; }
    }
}
