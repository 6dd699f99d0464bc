/*
 * Obsolete request listing ZoneV3 values, shaped like TicketTypeForZonesRequestV2 with only
 * DataMember on its one property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Ticket
{
    /// <summary>
    /// Supports <see cref="ZoneV3"/>.
    /// </summary>
    [Obsolete ("This has been deprecated")]
    public class TicketTypeForZonesRequestV3
    {
        [DataMember(Name = "zones")]
        public IList<ZoneV3> Zones { get; set; }
    }
}
