/*
 * Holds the companies matched by a search request as a list of VoucherTicketCompanySearchResult
 * entries, under the wire name searchResult.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class SearchVoucherTicketCompaniesResponse
    {
        [DataMember(Name = "searchResult")]
        [JsonPropertyName("searchResult")]
        public List<VoucherTicketCompanySearchResult> SearchResult { get; set; }
    }
}
