/*
 * Refund request for a Swish payment: the payer and original payment references, a callback URL,
 * the payer alias, amount, currency and message, all held as strings.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishCreateRefundRequest
    {
        [DataMember(Name = "payerPaymentReference")]
        public string PayerPaymentReference { get; set; }
        [DataMember(Name = "originalPaymentReference")]
        public string OriginalPaymentReference { get; set; }
        [DataMember(Name = "callbackUrl")]
        public string CallbackUrl { get; set; }
        [DataMember(Name = "payerAlias")]
        public string PayerAlias { get; set; }
        /// <summary>
        /// Serialized as "amount100", whereas the create-payment requests use "amount" for their
        /// Amount100.
        /// </summary>
        [DataMember(Name = "amount100")]
        public string Amount100 { get; set; }
        [DataMember(Name = "currency")]
        public string Currency { get; set; }
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
