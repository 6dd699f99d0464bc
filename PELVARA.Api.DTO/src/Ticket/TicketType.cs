/*
 * Ticket type description with code, name, zones, validity in seconds and price classes; its
 * Obsolete attribute points to TicketTypeV2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Ticket
{
    [DataContract]
    [Obsolete("This has been deprecated. Use TicketTypeV2 instead")]
    public class TicketType
    {
        /// <summary>
        /// Filling both collections here means a newly built instance serializes empty collections
        /// rather than null.
        /// </summary>
        public TicketType()
        {
            PriceClasses = new List<PriceClass>();
            // Zones is a fixed-size array that starts empty, so callers assign a new array rather
            // than add to it, unlike the List used for PriceClasses.
            Zones = Array.Empty<Zone>();
        }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public Zone[] Zones { get; set; }

        /// <summary>
        /// Validity is expressed as a count of seconds.
        /// </summary>
        [DataMember(Name= "validSeconds")]
        [JsonPropertyName("validSeconds")]
        public int ValidSeconds { get; set; }

        [DataMember(Name="priceClasses")]
        [JsonPropertyName("priceClasses")]
        public List<PriceClass> PriceClasses { get; set; }
    }
}
