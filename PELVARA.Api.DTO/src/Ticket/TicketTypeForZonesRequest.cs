/*
 * Obsolete request asking for ticket types that match a list of Zone values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Ticket
{
    [DataContract]
    [Obsolete ("This has been deprecated.")]
    public class TicketTypeForZonesRequest
    {
        /// <summary>
        /// No default value, so an omitted list stays null.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public List<Zone> Zones { get; set; }
    }
}
