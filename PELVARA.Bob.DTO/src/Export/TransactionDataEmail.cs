/*
 * Content for a transaction-data email: the recipient address, a download link for a PDF and the
 * operator details.
 */
using PELVARA.Bob.DTO.Operator;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Export
{
    [DataContract]
    public class TransactionDataEmail
    {
        [DataMember(Name = "customerMailAddress")]
        [JsonPropertyName("customerMailAddress")]
        public string CustomerMailAddress { get; set; }

        /// <summary>
        /// Only a link is carried, not the document itself.
        /// </summary>
        [DataMember(Name = "pdfDownloadUrl")]
        [JsonPropertyName("pdfDownloadUrl")]
        public string PdfDownloadUrl { get; set; }

        [DataMember(Name = "operatorInfo")]
        [JsonPropertyName("operatorInfo")]
        public OperatorInfo OperatorInfo { get; set; }
    }
}
