/*
 * Request body wrapping one VoucherTicketCompanyToSave under the voucherTicketCompany key;
 * CreateVoucherTicketCompanyResponse carries back an integer Id.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class CreateVoucherTicketCompanyRequest
    {
        [DataMember(Name = "voucherTicketCompany")]
        [JsonPropertyName("voucherTicketCompany")]
        public VoucherTicketCompanyToSave VoucherTicketCompany { get; set; }
    }
}
