/*
 * Zone description whose C# property names carry a Zone prefix but serialize under the short keys
 * id, name and code.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Zones
{
    [DataContract]
    public class ZonePresentationV2
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int ZoneId { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string ZoneName { get; set; }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string ZoneCode { get; set; }

        [DataMember(Name = "visualProfile")]
        [JsonPropertyName("visualProfile")]
        public int VisualProfile { get; set; }

        /// <summary>
        /// The System.Text.Json key is "OperatorName" with a capital O, while
        /// DataContractSerializer uses "operatorName", so the two serializers emit different keys
        /// for this member.
        /// </summary>
        [DataMember(Name = "operatorName")]
        [JsonPropertyName("OperatorName")]
        public string OperatorName { get; set; }
    }
}
