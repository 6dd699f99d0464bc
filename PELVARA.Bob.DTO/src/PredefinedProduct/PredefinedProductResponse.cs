/*
 * Response body with one entry per predefined type; the property PredefinedProductTypes travels
 * under the wire name predefinedProducts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.PredefinedProduct
{
    [DataContract]
    public class PredefinedProductResponse
    {

        [DataMember(Name = "predefinedProducts")]
        [JsonPropertyName("predefinedProducts")]
        public IList<PredefinedProductType> PredefinedProductTypes { get; set; }

    }
}
