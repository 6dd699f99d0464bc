/*
 * Request naming zones by integer id, with the list checked by CollectionLength; the reply shape
 * is ZoneInformationResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Zones
{
    [DataContract]
    public class ZoneInformationRequest
    {
        [CollectionLength]
        [DataMember(Name = "zoneIds")]
        [JsonPropertyName("zoneIds")]
        public IList<int> ZoneIds { get; set; }
    }
}
