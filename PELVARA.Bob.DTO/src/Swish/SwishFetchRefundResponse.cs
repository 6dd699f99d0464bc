/*
 * Returns the RefundObject found for a fetched Swish refund.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishFetchRefundResponse
    {
        [DataMember(Name = "refundObject")]
        public RefundObject RefundObject { get; set; }
    }
}
