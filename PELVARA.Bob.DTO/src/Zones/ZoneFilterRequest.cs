/*
 * Request listing external zone ids as strings, with the list checked by the CollectionLength
 * validation attribute.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Zones
{
    public class ZoneFilterRequest
    {
        [CollectionLength]
        [DataMember(Name = "externalZoneIds")]
        [JsonPropertyName("externalZoneIds")]
        public IList<string> ExternalZoneIds { get; set; }
    }
}
