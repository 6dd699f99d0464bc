/*
 * Carries the string used to search voucher ticket companies; the matches come back in
 * SearchVoucherTicketCompaniesResponse.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class SearchVoucherTicketCompaniesRequest
    {
        [DataMember(Name = "searchString")]
        [JsonPropertyName("searchString")]
        public string SearchString { get; set; }
    }
}
