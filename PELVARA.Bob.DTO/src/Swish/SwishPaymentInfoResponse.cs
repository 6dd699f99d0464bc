/*
 * Pairs a Swish payment's info with a list of RefundObject entries, serialized as "refunds".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishPaymentInfoResponse
    {
        [DataMember(Name = "swishPaymentInfo")]
        public SwishPaymentInfo PaymentInfo { get; set; }

        [DataMember(Name = "refunds")]
        public List<RefundObject> Refunds { get; set; }
    }
}
