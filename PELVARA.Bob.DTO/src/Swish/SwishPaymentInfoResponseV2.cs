/*
 * Returns two SwishDetailsResponse objects under separate internal and external names, each
 * holding a payment and its refunds. Either may be null when not set.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishPaymentInfoResponseV2
    {
        [DataMember(Name = "internalSwishPaymentInfo")]
        [JsonPropertyName("internalSwishPaymentInfo")]
        public SwishDetailsResponse InternalSwishPaymentInfo { get; set; }

        [DataMember(Name = "externalSwishPaymentInfo")]
        [JsonPropertyName("externalSwishPaymentInfo")]
        public SwishDetailsResponse ExternalSwishPaymentInfo { get; set; }
    }
}
