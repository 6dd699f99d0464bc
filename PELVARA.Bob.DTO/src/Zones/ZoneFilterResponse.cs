/*
 * Returns a list of integer external zone ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Zones
{
    public class ZoneFilterResponse
    {
        [DataMember(Name = "externalZoneIds")]
        public IList<int> ExternalZoneIds { get; set; }
    }
}
