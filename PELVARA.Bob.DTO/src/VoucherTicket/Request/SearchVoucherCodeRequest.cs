/*
 * Carries one voucher code string, serialized under the key "code" by both DataContractSerializer
 * and System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Request
{
    [DataContract]
    public class SearchVoucherCodeRequest
    {
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string Code { get; set; }
    }
}
