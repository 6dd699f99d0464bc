/*
 * Identifies, by integer id, the company whose voucher ticket data should be looked up and
 * returned.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GetVoucherTicketCompanyRequest
    {
        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }
    }
}
