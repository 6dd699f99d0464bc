/*
 * Data contract carrying a voucher ticket's id, validity window, traveller limits per category,
 * zones, product category and presentation, keyed alike for DataContractSerializer and
 * System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class AvailablePersonalVoucherTickets
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// ValidFrom and ValidTo are non-nullable, so an omitted value deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public DateTime ValidTo { get; set; }

        /// <summary>
        /// This is a public field, not a property; JsonInclude makes System.Text.Json serialize
        /// it, and DataContractSerializer does serialize it.
        /// </summary>
        [DataMember(Name = "nrAllowedTravellers")]
        [JsonPropertyName("nrAllowedTravellers")]
        [JsonInclude]
        public Dictionary<TravellerCategory, int> NrAllowedTravellers;

        /// <summary>
        /// Zones is an interface-typed list, so deserializers pick the concrete list type, and an
        /// absent key leaves it null.
        /// </summary>
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// ProductCategoryId holds the ProductCategory enum value itself, not an integer id.
        /// </summary>
        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public ProductCategory ProductCategoryId { get; set; }

        [DataMember(Name = "ticketPresentation")]
        [JsonPropertyName("ticketPresentation")]
        public TicketPresentation Presentation { get; set; }
    }
}
