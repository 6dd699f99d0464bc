/*
 * One ordered product row in a customer export: order id, issue time, order status and pay method
 * as display text, fare and credited amounts, and a product description string.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Export
{
    [DataContract]
    public class CustomerExportProduct
    {
        [Identifier]
        [DataMember(Name = "orderId")]
        [JsonPropertyName("orderId")]
        public int OrderId { get; set; }

        /// <summary>
        /// Time of issue arrives as preformatted text, so sorting it as a string need not follow
        /// chronological order.
        /// </summary>
        [DataMember(Name = "timeOfIssueString")]
        [JsonPropertyName("timeOfIssueString")]
        public string TimeOfIssueString { get; set; }

        [DataMember(Name = "orderStatusValueString")]
        [JsonPropertyName("orderStatusValueString")]
        public string OrderStatusValueString { get; set; }

        [DataMember(Name = "paymethodValueString")]
        [JsonPropertyName("paymethodValueString")]
        public string PaymethodValueString { get; set; }

        /// <summary>
        /// FareAmount and CreditedAmount are decimal, unlike the int amounts in
        /// CustomerExportFundTransaction.
        /// </summary>
        [DataMember(Name = "fareAmount")]
        [JsonPropertyName("fareAmount")]
        public decimal FareAmount { get; set; }

        [DataMember(Name = "prettyProduct")]
        [JsonPropertyName("prettyProduct")]
        public string PrettyProduct { get; set; }

        [DataMember(Name = "creditedAmount")]
        [JsonPropertyName("creditedAmount")]
        public decimal CreditedAmount { get; set; }
    }
}
