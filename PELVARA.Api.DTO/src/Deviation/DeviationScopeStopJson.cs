/*
 * A stop affected by a deviation, shared by both scope versions: a numeric id tagged as external
 * identifier, a name and an area.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Api.DTO.Attributes;

namespace PELVARA.Api.DTO.Deviation
{
    [DataContract]
    public class DeviationScopeStopJson
    {
        [ExternalIdentifier]
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [DataMember(Name = "area")]
        [JsonPropertyName("area")]
        public string Area { get; set; }

        /// <summary>
        /// The public parameterless constructor lets a serializer create the object before it sets
        /// properties.
        /// </summary>
        public DeviationScopeStopJson()
        {
        }
    }
}
