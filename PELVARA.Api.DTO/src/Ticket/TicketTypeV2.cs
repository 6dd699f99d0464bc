/*
 * Ticket type built on ZoneV2 and PriceClassV2, otherwise matching TicketType's fields; its
 * Obsolete attribute points to TicketTypeV3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Ticket
{
    /// <summary>
    /// Supports <see cref="ZoneV2"/>.
    /// </summary>
    [DataContract]
    [Obsolete ("This has been deprecated. Use TicketTypeV3 instead")]
    public class TicketTypeV2
    {
        public TicketTypeV2()
        {
            // PriceClasses and Zones both start as growable lists.
            PriceClasses = new List<PriceClassV2>();
            // Unlike TicketType's fixed-size array, this Zones list accepts Add after
            // construction.
            Zones = new List<ZoneV2>();
        }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Declared as IList, so an assigned value may be any list, including an array that throws
        /// on Add.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<ZoneV2> Zones { get; set; }

        /// <summary>
        /// Validity in seconds, as in TicketType.
        /// </summary>
        [DataMember(Name = "validSeconds")]
        [JsonPropertyName("validSeconds")]
        public int ValidSeconds { get; set; }

        /// <summary>
        /// Declared as IList, while the constructor sets a List of PriceClassV2.
        /// </summary>
        [DataMember(Name = "priceClasses")]
        [JsonPropertyName("priceClasses")]
        public IList<PriceClassV2> PriceClasses { get; set; }
    }
}
