/*
 * Request body listing the predefined types to fetch; Required makes data-annotation validation
 * reject a request whose types list is null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.PredefinedProduct
{
    [DataContract]
    public class PredefinedProductRequest
    {
        [Required]
        [CollectionLength]
        [DataMember(Name = "types")]
        [JsonPropertyName("types")]
        public IList<PredefinedType> Types { get; set; }
    }
}
