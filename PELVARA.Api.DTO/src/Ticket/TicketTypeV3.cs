/*
 * Ticket type built on ZoneV3 and PriceClassV2 that adds a Validity string next to ValidSeconds;
 * it is also marked obsolete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Ticket
{
    /// <summary>
    /// Supports <see cref="ZoneV3"/>, <see cref="PriceClassV2"/>
    /// </summary>
    [DataContract]
    [Obsolete ("This has been deprecated. Use TicketType instead")]
    public class TicketTypeV3
    {
        public TicketTypeV3()
        {
            // PriceClasses and Zones both start as growable lists.
            PriceClasses = new List<PriceClassV2>();
            Zones = new List<ZoneV3>();
        }

        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Validity is a free string with no validation attribute, kept apart from the integer
        /// ValidSeconds.
        /// </summary>
        [DataMember(Name = "validity")]
        [JsonPropertyName("validity")]
        public string Validity { get; set; }

        /// <summary>
        /// Declared as IList, so a reassigned value may be a fixed-size collection.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<ZoneV3> Zones { get; set; }

        [DataMember(Name = "validSeconds")]
        [JsonPropertyName("validSeconds")]
        public int ValidSeconds { get; set; }

        /// <summary>
        /// PriceClasses is declared as a concrete List here, unlike TicketTypeV2's IList.
        /// </summary>
        [DataMember(Name = "priceClasses")]
        [JsonPropertyName("priceClasses")]
        public List<PriceClassV2> PriceClasses { get; set; }
    }
}
