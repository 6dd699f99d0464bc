/*
 * Identifies the single voucher code to revoke by its integer code id.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class RevokeVoucherCodeRequest
    {
        [DataMember(Name = "codeId")]
        [JsonPropertyName("codeId")]
        public int CodeId { get; set; }
    }
}
