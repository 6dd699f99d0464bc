/*
 * Request body naming an email address and a batch id, both under the camelCase keys given in the
 * attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Request
{
    [DataContract]
    public class SendBatchSummaryLinkToEmailRequest
    {
        [DataMember(Name = "emailAddress")]
        [JsonPropertyName("emailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// BatchId is a plain int, so a body that omits batchId deserializes with 0 rather than
        /// null.
        /// </summary>
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }
    }
}
