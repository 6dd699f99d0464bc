/*
 * Holds the VoucherCodeInfo entries for a code search under the key "codeInfoList"; an unassigned
 * list stays null on the wire.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Response
{
    [DataContract]
    public class SearchVoucherCodeResponse
    {
        [DataMember(Name = "codeInfoList")]
        [JsonPropertyName("codeInfoList")]
        public List<VoucherCodeInfo> CodeInfoList { get; set; }
    }
}
