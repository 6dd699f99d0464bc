/*
 * A named link attached to a deviation, written under the keys url and name by both serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    public class DeviationLinkJson
    {
        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public string Url { get; set; }

    [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
