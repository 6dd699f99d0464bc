/*
 * One hit from a company search, pairing a numeric company id with company and department names;
 * CompanyId uses the same companyId key that the generate-batch requests read.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Product;


namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class VoucherTicketCompanySearchResult
    {
        [DataMember(Name = "companyId")]
        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        [DataMember(Name = "company")]
        [JsonPropertyName("company")]
        public string Company { get; set; }

        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }
    }
}
