using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// Asks for the company data needed to start a new voucher batch.
    /// </summary>
    [DataContract]
    public class GetVoucherTicketCompanyForNewBatchRequest
    {
        /// <summary>
        /// This identifies a company id in General Order.
        /// </summary>
        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }
    }
}
