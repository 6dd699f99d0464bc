/*
 * Wraps a NetsPaymentInfo from the Nets namespace, serialized under the name "netsPaymentInfo".
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Nets;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class NetsPaymentInfoResponse
    {
        [DataMember(Name = "netsPaymentInfo")]
        public NetsPaymentInfo PaymentInfo { get; set; }
    }
}
