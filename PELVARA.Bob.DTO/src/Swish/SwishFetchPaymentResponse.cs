/*
 * Returns the PaymentRequestObject found for a fetched Swish payment.
 */
namespace PELVARA.Bob.DTO.Swish
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SwishFetchPaymentResponse
    {
        [DataMember(Name = "paymentRequestObject")]
        public PaymentRequestObject PaymentRequestObject { get; set; }
    }
}
