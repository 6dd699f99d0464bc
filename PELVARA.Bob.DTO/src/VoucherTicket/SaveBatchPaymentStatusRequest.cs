/*
 * Sets the payment status of one batch. The status is an enum value whose display text
 * VoucherTicketBatchPaymentStatusExtensions.ToPrettyString supplies.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class SaveBatchPaymentStatusRequest
    {
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public VoucherTicketBatchPaymentStatus Status { get; set; }
    }
}
