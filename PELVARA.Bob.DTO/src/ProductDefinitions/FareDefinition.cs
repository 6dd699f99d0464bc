/*
 * Defines one fare: the price for an operator, a set of zones and a combination of paymethod,
 * product, traveller and discount categories, together with validity, a group id and a product
 * template id. Both serializers write every property under a matching name.
 * FareDefinitionExtensions.Clone copies most of these fields into a new instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [DataContract]
    public class FareDefinition
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public Operator Operator { get; set; }

        [DataMember(Name = "fare100")]
        [JsonPropertyName("fare100")]
        public int Fare100 { get; set; }
        
        /// <summary>
        /// Validity is in minutes, whereas TicketType uses ValidSeconds; converting between them
        /// needs a factor of 60, e.g. 90 minutes is 5400 seconds.
        /// </summary>
        [DataMember(Name = "validMinutes")]
        [JsonPropertyName("validMinutes")] 
        public int ValidMinutes { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        [DataMember(Name = "paymethodCategory")]
        [JsonPropertyName("paymethodCategory")]
        public PaymethodCategory PaymethodCategory { get; set; }

        [DataMember(Name = "productCategory")]
        [JsonPropertyName("productCategory")]
        public ProductCategory ProductCategory { get; set; }

        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public TravellerCategory TravellerCategory { get; set; }

        [DataMember(Name = "discountCategory")]
        [JsonPropertyName("discountCategory")]
        public DiscountCategory DiscountCategory { get; set; }

        [DataMember(Name = "fareGroupId")]
        [JsonPropertyName("fareGroupId")]
        public int FareGroupId { get; set; }

        [DataMember(Name = "bobProductTemplateId")]
        [JsonPropertyName("bobProductTemplateId")]
        public string BobProductTemplateId {get;set;}

        /// <summary>
        /// Nullable, so an absent value stays distinct from 0, unlike the other int fields, which
        /// default to 0 when missing.
        /// </summary>
        [DataMember(Name = "issuerSignatureDurationMinutes")]
        [JsonPropertyName("issuerSignatureDurationMinutes")]
        public int? IssuerSignatureDurationMinutes { get; set; }

    }

}
