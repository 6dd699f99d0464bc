/*
 * Request body wrapping one typed Reference under the key netsReference. DataContract and
 * System.Text.Json both serialize it under that same key.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class NetsPaymentInfoRequest
    {
        [DataMember(Name = "netsReference")]
        [JsonPropertyName("netsReference")]
        public Reference NetsReference { get; set; }
    }
}
