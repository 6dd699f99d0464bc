/*
 * Returns the company for a new voucher batch under the wire name companyForNewBatch, which is the
 * same for both the data-contract and JSON serializers.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class GetVoucherTicketCompanyForNewBatchResponse
    {
        [DataMember(Name = "companyForNewBatch")]
        [JsonPropertyName("companyForNewBatch")]
        public CompanyForNewVoucherBatch CompanyForNewBatch { get; set; }
    }
}
