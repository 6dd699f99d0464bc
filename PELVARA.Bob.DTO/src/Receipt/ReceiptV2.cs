using System.Collections.Generic;
using System.Runtime.Serialization;
#if NETSTANDARD
using System.Text.Json.Serialization;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif

namespace PELVARA.Bob.DTO.Receipt
{
    [DataContract]
    public class ReceiptV2
    {
        #region properties
        [Identifier]
        [DataMember(Name = "orderId")]
        [JsonPropertyName("orderId")]
        public int OrderId { get; set; }
        [DataMember(Name = "payMethod")]
        [JsonPropertyName("payMethod")]
        public string PayMethod { get; set; }
        [DataMember(Name = "logoUrl")]
        [JsonPropertyName("logoUrl")]
        public string LogoUrl { get; set; }
        [DataMember(Name = "timeOfIssue")]
        [JsonPropertyName("timeOfIssue")]
        public string TimeOfIssue { get; set; }
        [DataMember(Name = "vatPercent")]
        [JsonPropertyName("vatPercent")]
        public string VatPercent { get; set; }
        [DataMember(Name = "products")]
        [JsonPropertyName("products")]
        public List<ReceiptProductV2> Products { get; set; }
        [DataMember(Name = "totalFare")]
        [JsonPropertyName("totalFare")]
        public string TotalFare { get; set; }
        [DataMember(Name = "totalTax")]
        [JsonPropertyName("totalTax")]
        public string TotalTax { get; set; }
        [DataMember(Name = "validTo")]
        [JsonPropertyName("validTo")]
        public string ValidTo { get; set; }
        [DataMember(Name = "validFrom")]
        [JsonPropertyName("validFrom")]
        public string ValidFrom { get; set; }
        [DataMember(Name = "detailLinesHeader")]
        [JsonPropertyName("detailLinesHeader")]
        public string DetailLinesHeader { get; set; }
        [DataMember(Name = "hasValidity")]
        [JsonPropertyName("hasValidity")]
        public bool HasValidity  { get; set; }
        [DataMember(Name = "creditDetails")]
        [JsonPropertyName("creditDetails")]
        public ReceiptCreditDetails CreditDetails { get; set; }
        [DataMember(Name = "operatorInfo")]
#if NETSTANDARD
        [JsonPropertyName("operatorInfo")]
#else
        [JsonProperty("operatorInfo")]
#endif
        public Operator.OperatorInfo OperatorInfo { get; set; }
        [DataMember(Name = "operatorIconPath")]
        [JsonPropertyName("operatorIconPath")]
        public string OperatorIconPath { get; set; }
        [DataMember(Name = "customerPhoneNumber")]
#if NETSTANDARD
        [JsonPropertyName("customerPhoneNumber")]
#else
        [JsonProperty("customerPhoneNumber")]
#endif
        public string CustomerPhoneNumber { get; set; }
        [DataMember(Name = "netsReferensNumber")]
#if NETSTANDARD
        [JsonPropertyName("netsReferensNumber")]
#else
        [JsonProperty("netsReferensNumber")]
#endif
        public string NetsReferensNumber { get; set; }
        #endregion
    }
}
