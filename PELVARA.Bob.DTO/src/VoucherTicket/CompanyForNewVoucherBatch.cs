/*
 * Data contract holding a company's integer Id plus its name, department, OrgNo, postal address
 * and reference details, all as strings, for a new voucher batch.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class CompanyForNewVoucherBatch
    {
        /// <summary>
        /// Id is a non-nullable int, so a payload that omits it deserializes with 0.
        /// </summary>
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "company")]
        [JsonPropertyName("company")]
        public string Company { get; set; }

        [DataMember(Name = "department")]
        [JsonPropertyName("department")]
        public string Department { get; set; }
        
        /// <summary>
        /// OrgNo is kept as a string, so leading zeros and separators survive exactly as sent.
        /// </summary>
        [DataMember(Name = "orgNo")]
        [JsonPropertyName("orgNo")]
        public string OrgNo { get; set; }

        /// <summary>
        /// Address, PostalCode and City are separate free-text strings with no format or length
        /// attributes here.
        /// </summary>
        [DataMember(Name = "address")]
        [JsonPropertyName("address")]
        public string Address { get; set; }

        [DataMember(Name = "postalCode")]
        [JsonPropertyName("postalCode")]
        public string PostalCode { get; set; }

        [DataMember(Name = "city")]
        [JsonPropertyName("city")]
        public string City { get; set; }

        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }
    }
}
