/*
 * Describes one predefined product for serialization: display texts, icon, ordering and an active
 * flag, plus lists that tie it to buyable product categories, zones and numeric fare and property
 * ids. Instances appear directly in PredefinedProductType.Products and nested inside
 * PredefinedProductGroup.Products, so one shape serves both levels of that tree. DataMember and
 * JsonPropertyName names match on every property.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.Bob.DTO.PredefinedProduct
{
    [DataContract]
    public class PredefinedProduct
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [DataMember(Name = "subtitle")]
        [JsonPropertyName("subtitle")]
        public string Subtitle { get; set; }

        [DataMember(Name = "description")]
        [JsonPropertyName("description")]
        public string Description { get; set; }

        [DataMember(Name = "iconId")]
        [JsonPropertyName("iconId")]
        public int IconId { get; set; }

        /// <summary>
        /// Sort is only carried here; nothing in this type orders by it.
        /// </summary>
        [DataMember(Name = "sort")]
        [JsonPropertyName("sort")]
        public int Sort { get; set; }

        [DataMember(Name = "isActive")]
        [JsonPropertyName("isActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "buyableProductCategories")]
        [JsonPropertyName("buyableProductCategories")]
        public IList<BuyableProductCategory> BuyableProductCategories { get; set; }

        [DataMember(Name = "zones")]
        [JsonPropertyName("zones")]
        public IList<ZonePresentationV2> Zones { get; set; }

        /// <summary>
        /// Plain int ids rather than enum values, so no enum check applies to the entries.
        /// </summary>
        [DataMember(Name = "fareCategories")]
        [JsonPropertyName("fareCategories")]
        public IList<int> FareCategories { get; set; }

        [DataMember(Name = "productProperties")]
        [JsonPropertyName("productProperties")]
        public IList<int> ProductProperties { get; set; }

    }
}
