/*
 * A reduced fare definition holding only zones, product category and discount category.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [DataContract]
    public class FareDefinitionSlim
    {
        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<Zone> Zones { get; set; }

        /// <summary>
        /// The wire names here are category and discount, not productCategory and discountCategory
        /// as in FareDefinition, so the two types do not share field names.
        /// </summary>
        [DataMember(Name = "category")]
        [JsonPropertyName("category")]
        public ProductCategory ProductCategory { get; set; }

        [DataMember(Name = "discount")]
        [JsonPropertyName("discount")]
        public DiscountCategory DiscountCategory { get; set; }
    }
}
