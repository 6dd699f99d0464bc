/*
 * Has the same shape as RouteLinkPoint except that Area takes the place of the stop point field;
 * it is the point type nested in RouteLinkV2 and is marked Obsolete in favour of RouteLinkPointV3.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated. Use RouteLinkPointV3 insted")]
    public class RouteLinkPointV2
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
   
        /// <summary>
        /// Serialized under the name area, so payloads that use the stopPoint key leave it unset.
        /// </summary>
        [DataMember(Name = "area")]
        [JsonPropertyName("area")]
        public string Area { get; set; }

        [DataMember(Name = "arrivalDateTime")]
        [JsonPropertyName("arrivalDateTime")]
        public DateTime ArrivalDateTime { get; set; }
    }
}
