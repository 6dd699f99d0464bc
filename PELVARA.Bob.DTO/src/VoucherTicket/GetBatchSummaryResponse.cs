/*
 * Wraps one VoucherTicketBatchSummary under the batchSummary key, the reply shape paired with
 * GetBatchSummaryRequest.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GetBatchSummaryResponse
    {
        [DataMember(Name = "batchSummary")]
        [JsonPropertyName("batchSummary")]
        public VoucherTicketBatchSummary BatchSummary { get; set; }
    }
}
