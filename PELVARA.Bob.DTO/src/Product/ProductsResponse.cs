/*
 * Response body for a product search; the ProductSets list is written under the wire name
 * products.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class ProductsResponse
    {
        [DataMember(Name = "products")]
        [JsonPropertyName("products")]
        public IList<ProductSet> ProductSets { get; set; }
    }
}
