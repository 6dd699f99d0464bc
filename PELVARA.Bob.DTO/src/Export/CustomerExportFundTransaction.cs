/*
 * One fund transaction row in a customer export, with the time as text, integer amounts and
 * display strings for the transaction type and status.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Export
{
    [DataContract]
    public class CustomerExportFundTransaction
    {
        [DataMember(Name = "time")]
        [JsonPropertyName("time")]
        public string Time { get; set; }

        /// <summary>
        /// Amount, RemainingBalance and CreditedAmount are int here, while CustomerExportProduct
        /// uses decimal for its amounts, so only the product amounts can hold fractions.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount { get; set; }

        [DataMember(Name = "remainingBalance")]
        [JsonPropertyName("remainingBalance")]
        public int RemainingBalance { get; set; }

        [DataMember(Name = "creditedAmount")]
        [JsonPropertyName("creditedAmount")]
        public int CreditedAmount { get; set; }

        [DataMember(Name = "fundTransactionTypeValueString")]
        [JsonPropertyName("fundTransactionTypeValueString")]
        public string FundTransactionTypeValueString { get; set; }

        [DataMember(Name = "fundTransactionStatusValueString")]
        [JsonPropertyName("fundTransactionStatusValueString")]
        public string FundTransactionStatusValueString { get; set; }
    }
}
