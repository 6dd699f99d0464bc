/*
 * Sends a VoucherTicketCompanyToSave to update a company; GetVoucherTicketCompanyResponse returns
 * the same type, so a fetched value can be edited and sent back unchanged in shape.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class UpdateVoucherTicketCompanyRequest
    {
        [DataMember(Name = "voucherTicketCompany")]
        [JsonPropertyName("voucherTicketCompany")]
        public VoucherTicketCompanyToSave VoucherTicketCompany { get; set; }
    }
}
