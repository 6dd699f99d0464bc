/*
 * Sends the usage types for one product category as an IList of CategoryUsageType. The list is
 * null when the key is missing from the payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.BellaProduct
{
    [DataContract]
    public class UpdateProductCategoryUsageTypesRequest
    {
        [DataMember(Name = "productCategoryId")]
        [JsonPropertyName("productCategoryId")]
        public int ProductCategoryId { get; set; }

        [DataMember(Name = "usageTypes")]
        [JsonPropertyName("usageTypes")]
        public IList<CategoryUsageType> UsageTypes { get; set; }
    }
}
