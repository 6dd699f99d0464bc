/*
 * Holds two batch members, Batch and BatchV2. The second one's key is "BatchV2" with a capital B
 * in both serializers, unlike the lower-case "batch" key.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GenerateBatchRequest
    {
        [DataMember(Name = "batch")]
        [JsonPropertyName("batch")]
        public VoucherTicketGenerateBatch Batch { get; set; }

        [DataMember(Name = "BatchV2")]
        [JsonPropertyName("BatchV2")]
        public VoucherTicketGenerateBatchV2 BatchV2 { get; set; }
    }
}
