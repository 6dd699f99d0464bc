/*
 * Response holding two NetsPaymentInfo records, one under internalNetsPaymentInfo and one under
 * externalNetsPaymentInfo. Neither has a default, so a key missing from the input leaves that
 * record null.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.Nets;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class NetsPaymentInfoResponseV2
    {
        [DataMember(Name = "internalNetsPaymentInfo")]
        [JsonPropertyName("internalNetsPaymentInfo")]
        public NetsPaymentInfo InternalNetsPaymentInfo { get; set; }

        [DataMember(Name = "externalNetsPaymentInfo")]
        [JsonPropertyName("externalNetsPaymentInfo")]
        public NetsPaymentInfo ExternalNetsPaymentInfo { get; set; }
    }
}
