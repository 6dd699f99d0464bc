/*
 * Identifies one batch by its integer BatchId; the summary comes back in GetBatchSummaryResponse.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GetBatchSummaryRequest
    {
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }
    }
}
