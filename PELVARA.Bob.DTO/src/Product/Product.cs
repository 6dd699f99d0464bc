using PELVARA.Bob.DTO.ProductDefinitions;
#if NETSTANDARD
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;
#else
using Newtonsoft.Json;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;
#endif
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Product
{
    [DataContract]
    public class Product
    {
        [DataMember(Name="fares")]
#if NETSTANDARD
        [JsonPropertyName("fares")]
#else
        [JsonProperty("fares")]
#endif
        public IList<Fare> Fares { get; set; }

        [DataMember(Name="productDescription")]
        [JsonPropertyName("productDescription")]
        public string ProductDescription { get; set; }

        [DataMember(Name="productExpire")]
        [JsonPropertyName("productExpire")]
        public DateTimeOffset ProductExpire { get; set; }

        [DataMember(Name="productId")]
        [JsonPropertyName("productId")]
        public string ProductId { get; set; }

        [DataMember(Name="productTitle")]
        [JsonPropertyName("productTitle")]
        public string ProductTitle { get; set; }

        [DataMember(Name="transactionId")]
        [JsonPropertyName("transactionId")]
        public string TransactionId { get; set; }

        [DataMember(Name = "paymethodCategory")]
        [JsonPropertyName("paymethodCategory")]
        public PaymethodCategory PaymethodCategory { get; set; }

        [DataMember(Name = "travellerCategory")]
        [JsonPropertyName("travellerCategory")]
        public TravellerCategory TravellerCategory { get; set; }

        [DataMember(Name = "adultTravellers")]
        [JsonPropertyName("adultTravellers")]
        public int AdultTravellers { get; set; }

        [DataMember(Name = "childTravellers")]
        [JsonPropertyName("childTravellers")]
        public int ChildTravellers { get; set; }

        [DataMember(Name = "seniorTravellers")]
        [JsonPropertyName("seniorTravellers")]
        public int SeniorTravellers { get; set; }

        [DataMember(Name = "bobProductTemplateId")]
        [JsonPropertyName("bobProductTemplateId")]
        public string BobProductTemplateId { get; set; }

        [DataMember(Name = "validFromTimeOfIssueSeconds")]
        [JsonPropertyName("validFromTimeOfIssueSeconds")]
        public int ValidFromTimeOfIssueSeconds { get; set; }
    }
}
