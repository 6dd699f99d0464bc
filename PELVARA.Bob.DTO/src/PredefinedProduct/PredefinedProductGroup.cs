/*
 * Describes a titled group of predefined products with its own icon, image and sort value. The
 * Products list holds the same PredefinedProduct type used for ungrouped products, and a
 * PredefinedProductType can carry both kinds side by side. Every property uses one shared name for
 * both serializers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.PredefinedProduct
{
    [DataContract]
    public class PredefinedProductGroup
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
        /// ImageId exists on groups only; PredefinedProduct carries IconId but no image id.
        /// </summary>
        [DataMember(Name = "imageId")]
        [JsonPropertyName("imageId")]
        public int ImageId { get; set; }

        [DataMember(Name = "sort")]
        [JsonPropertyName("sort")]
        public int Sort { get; set; }

        [DataMember(Name = "products")]
        [JsonPropertyName("products")]
        public IList<PredefinedProduct> Products { get; set; }
    }
}
