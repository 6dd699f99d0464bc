/*
 * Looks up a Swish payment by its Swish id string. There is no validation, so a missing id stays
 * null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishPaymentInfoRequest
    {
        [DataMember(Name = "swishId")]
        [JsonPropertyName("swishId")]
        public string SwishId { get; set; }
    }
}
