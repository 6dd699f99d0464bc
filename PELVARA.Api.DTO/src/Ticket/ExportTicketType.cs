/*
 * Obsolete contract describing one exportable ticket type: zones, name, type, two prices, validity
 * in seconds and price class.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Api.DTO.Journey;

namespace PELVARA.Api.DTO.Ticket
{
    [Obsolete()]
    [DataContract]
    public class ExportTicketType
    {
        [DataMember(Name = "Zones")]
        public Zone[] Zones { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Wire keys differ from property names here: PrepaidPrice is sent as Price and
        /// TravelFundPrice as PrepaidPrice, so renaming either key changes the contract.
        /// </summary>
        [DataMember(Name = "Price")]
        public int PrepaidPrice { get; set; }

        [DataMember(Name = "PrepaidPrice")]
        public int TravelFundPrice { get; set; }

        [DataMember(Name = "ValidSeconds")]
        public int ValidSeconds { get; set; }

        [DataMember(Name = "PriceClass")]
        public string PriceClass { get; set; }
    }
}
