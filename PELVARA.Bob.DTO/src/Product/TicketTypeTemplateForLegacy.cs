/*
 * Mirrors TicketType field for field and wire name for wire name, except that PriceClasses holds
 * PriceClassTemplateForLegacy entries. AdditionalTicketTypes still nests regular TicketType
 * objects, so only the top level uses the template price classes. The constructor seeds
 * PriceClasses with an empty list.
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
    public class TicketTypeTemplateForLegacy
    {
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [DataMember(Name = "category")]
        [JsonPropertyName("category")]
        public ProductCategory Category { get; set; }

        [DataMember(Name = "name")]
        [JsonPropertyName("name")]
        public TicketPresentation TicketPresentation { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<ZonePresentation> Zones { get; set; }

        /// <summary>
        /// Validity is in seconds here, while FareDefinition carries ValidMinutes.
        /// </summary>
        [DataMember(Name = "validSeconds")]
        [JsonPropertyName("validSeconds")]
        public int ValidSeconds { get; set; }

        [DataMember(Name = "priceClasses")]
        [JsonPropertyName("priceClasses")]
        public IList<PriceClassTemplateForLegacy> PriceClasses { get; set; }

        [DataMember(Name = "expires")]
        [JsonPropertyName("expires")]
        public DateTime Expires { get; set; }

        [DataMember(Name = "additionalTicketTypes")]
        [JsonPropertyName("additionalTicketTypes")]
        public IList<TicketType> AdditionalTicketTypes { get; set; }

        public TicketTypeTemplateForLegacy()
        {
            // As with TicketType, instances built by DataContractSerializer skip this constructor
            // and hold a null list when priceClasses is absent.
            PriceClasses = new List<PriceClassTemplateForLegacy>();
        }
    }    
}
