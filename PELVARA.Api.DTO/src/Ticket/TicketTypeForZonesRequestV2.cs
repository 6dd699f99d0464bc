/*
 * Obsolete request listing ZoneV2 values; it has only a DataMember attribute on its property, with
 * no DataContract or JsonPropertyName.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Ticket
{
    /// <summary>
    /// Supports <see cref="ZoneV2"/>.
    /// </summary>
    [Obsolete ("This has been deprecated.")]
    public class TicketTypeForZonesRequestV2
    {
        /// <summary>
        /// Declared as IList and never initialized, so it starts null.
        /// </summary>
        [DataMember(Name = "zones")]
        public IList<ZoneV2> Zones { get; set; }
    }
}
