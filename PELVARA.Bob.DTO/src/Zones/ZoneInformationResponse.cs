/*
 * Holds a list of ZonePresentationV2 entries under zonePresentations, the reply shape paired with
 * ZoneInformationRequest.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Zones
{
    [DataContract]
    public class ZoneInformationResponse
    {
        [DataMember(Name = "zonePresentations")]
        [JsonPropertyName("zonePresentations")]
        public IList<ZonePresentationV2> ZonePresentations { get; set; }
    }
}
