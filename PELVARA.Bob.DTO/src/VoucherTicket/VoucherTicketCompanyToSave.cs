/*
 * Company record sent for saving, holding an organisation number, contact person, postal address
 * and default reference details. Id is a plain int, so a body that omits it deserializes with Id
 * 0; what 0 means is decided by the code that receives the object.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{

    [DataContract]
    public class VoucherTicketCompanyToSave
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [DataMember(Name = "companyName")]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "departmentName")]
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }

        [DataMember(Name = "orgNo")]
        [JsonPropertyName("orgNo")]
        public string OrgNo { get; set; }

        /// <summary>
        /// These contact fields use contactPersonPhone, while VoucherTicketBatchSummaryForDownload
        /// writes the phone as contextPersonPhone, so the two types cannot be mapped by key name
        /// alone.
        /// </summary>
        [DataMember(Name = "contactPersonName")]
        [JsonPropertyName("contactPersonName")]
        public string ContactPersonName { get; set; }

        [DataMember(Name = "contactPersonEmail")]
        [JsonPropertyName("contactPersonEmail")]
        public string ContactPersonEmail { get; set; }

        [DataMember(Name = "contactPersonPhone")]
        [JsonPropertyName("contactPersonPhone")]
        public string ContactPersonPhone { get; set; }

        [DataMember(Name = "postalAddress")]
        [JsonPropertyName("postalAddress")]
        public string PostalAddress { get; set; }

        [DataMember(Name = "postalCode")]
        [JsonPropertyName("postalCode")]
        public string PostalCode { get; set; }

        [DataMember(Name = "city")]
        [JsonPropertyName("city")]
        public string City { get; set; }

        /// <summary>
        /// Reference number and reference person also appear per batch in both generate-batch
        /// requests.
        /// </summary>
        [DataMember(Name = "referenceNumber")]
        [JsonPropertyName("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [DataMember(Name = "referencePersonName")]
        [JsonPropertyName("referencePersonName")]
        public string ReferencePersonName { get; set; }
    }
}
