/*
 * Everything for one customer's transaction export: the period, a logo address, the customer's
 * phone, email and creation date, their fund transactions and products, and operator details.
 * Dates are carried as preformatted strings rather than date types, so their format is fixed by
 * whoever fills this object. The row types are CustomerExportFundTransaction and
 * CustomerExportProduct.
 */
using System.Collections.Generic;
using PELVARA.Bob.DTO.Operator;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Export
{
    [DataContract]
    public class CustomerExportData
    {
        [DataMember(Name = "fromDate")]
        [JsonPropertyName("fromDate")]
        public string FromDate { get; set; }

        [DataMember(Name = "toDate")]
        [JsonPropertyName("toDate")]
        public string ToDate { get; set; }

        [DataMember(Name = "logoUrl")]
        [JsonPropertyName("logoUrl")]
        public string LogoUrl { get; set; }

        [DataMember(Name = "customerPhone")]
        [JsonPropertyName("customerPhone")]
        public string CustomerPhone { get; set; }

        [DataMember(Name = "customerEmail")]
        [JsonPropertyName("customerEmail")]
        public string CustomerEmail { get; set; }

        [DataMember(Name = "customerCreatedDate")]
        [JsonPropertyName("customerCreatedDate")]
        public string CustomerCreatedDate { get; set; }

        [DataMember(Name = "customerFundTransactions")]
        [JsonPropertyName("customerFundTransactions")]
        public List<CustomerExportFundTransaction> CustomerFundTransactions { get; set; }

        [DataMember(Name = "customerProducts")]
        [JsonPropertyName("customerProducts")]
        public List<CustomerExportProduct> CustomerProducts { get; set; }

        /// <summary>
        /// OperatorInfo comes from the Operator namespace and is the same type used by
        /// TransactionDataEmail.
        /// </summary>
        [DataMember(Name = "operatorInfo")]
        [JsonPropertyName("operatorInfo")]
        public OperatorInfo OperatorInfo { get; set; }
    }
}
