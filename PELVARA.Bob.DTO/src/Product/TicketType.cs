/*
 * Describes a sellable ticket type with its code, category, presentation, zones, validity, price
 * classes and expiry. AdditionalTicketTypes nests further TicketType instances, so the type forms
 * a tree of any depth. The constructor gives PriceClasses an empty list so code-built instances
 * can add to it at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class TicketType
    {
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "category")]
        [JsonPropertyName("category")]
        public ProductCategory Category { get; set; }

        /// <summary>
        /// Serialized under the wire name name, though it holds a TicketPresentation object.
        /// </summary>
        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public TicketPresentation TicketPresentation { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<ZonePresentation> Zones { get; set; }

        [DataMember(Name = "validSeconds")]
        [JsonPropertyName("validSeconds")]
        public int ValidSeconds { get; set; }

        [DataMember(Name = "priceClasses")]
        [JsonPropertyName("priceClasses")]
        public IList<PriceClass> PriceClasses { get; set; }

        [DataMember(Name = "expires")]
        [JsonPropertyName("expires")]
        public DateTime Expires { get; set; }

        [DataMember(Name = "additionalTicketTypes")]
        [JsonPropertyName("additionalTicketTypes")]
        public IList<TicketType> AdditionalTicketTypes { get; set; }

        public TicketType()
        {
            // DataContractSerializer creates instances without running constructors, so objects it
            // builds do not get this empty list and hold null when priceClasses is absent.
            PriceClasses = new List<PriceClass>();
        }
    }
}
