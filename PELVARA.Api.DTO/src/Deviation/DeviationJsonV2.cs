/*
 * Current wire shape of a traffic deviation. It extends the deprecated DeviationJson with an
 * importance value, four display texts and scopes of the V2 type. Text fields are marked nullable
 * here, while both lists start empty in the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    public class DeviationJsonV2
    {
        public DeviationJsonV2()
        {
            Scopes = new List<DeviationScopeJsonV2>();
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
        public IList<DeviationScopeJsonV2> Scopes { get; set; }

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string? Title { get; set; }

        [DataMember(Name = "text")]
        [JsonPropertyName("text")]
        public string? Text { get; set; }

        [DataMember(Name = "severity")]
        [JsonPropertyName("severity")]
        public DeviationSeverity Severity { get; set; }

        /// <summary>
        /// Importance is written as a plain integer, and no range is enforced here.
        /// </summary>
        [DataMember(Name = "importance")]
        [JsonPropertyName("importance")]
        public int Importance { get; set; }

        /// <summary>
        /// Neither serializer writes Influence or Urgency: System.Text.Json skips them by
        /// JsonIgnore, and the DataContract serializer skips them because they have no DataMember.
        /// </summary>
        [JsonIgnore]
        public int Influence { get; set; }
        [JsonIgnore]
        public int Urgency { get; set; }

        [DataMember(Name = "links")]
        [JsonPropertyName("links")]
        public IList<DeviationLinkJson> Links { get; set; }

        /// <summary>
        /// Header, Summary, Details and ShortText are the same four texts that
        /// DeviationPresentation holds.
        /// </summary>
        [DataMember(Name = "header")]
        [JsonPropertyName("header")]
        public string? Header { get; set; }

        [DataMember(Name = "summary")]
        [JsonPropertyName("summary")]
        public string? Summary { get; set; }

        [DataMember(Name = "details")]
        [JsonPropertyName("details")]
        public string? Details { get; set; }

        [DataMember(Name = "shortText")]
        [JsonPropertyName("shortText")]
        public string? ShortText { get; set; }
    }
}
