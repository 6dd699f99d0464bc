/*
 * Returns the looked-up company as a VoucherTicketCompanyToSave, the same type that an update
 * request sends back to save it.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GetVoucherTicketCompanyResponse
    {
        [DataMember(Name = "voucherTicketCompany")]
        [JsonPropertyName("voucherTicketCompany")]
        public VoucherTicketCompanyToSave VoucherTicketCompany { get; set; }
    }
}
