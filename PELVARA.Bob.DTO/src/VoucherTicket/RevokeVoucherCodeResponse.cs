/*
 * Reports whether revoking a code succeeded and, optionally, the affected customer; it extends
 * BaseActivityResponse, and CustomerUserId travels under the wire name customerId.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class RevokeVoucherCodeResponse : BaseActivityResponse
    {
        [DataMember(Name = "success")]
        [JsonPropertyName("success")]
        public bool Success { get; set; }

        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int? CustomerUserId { get; set; }
    }
}
