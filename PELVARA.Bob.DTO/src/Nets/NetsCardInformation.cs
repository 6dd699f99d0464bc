/*
 * Carries the card details of a card payment as a serializable record. Each property has a
 * DataMember and a JsonPropertyName with the same camel-case name, so the data contract serializer
 * and System.Text.Json read and write identical field names.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsCardInformation
    {
        [DataMember(Name = "maskedPAN")]
        [JsonPropertyName("maskedPAN")]
        public string MaskedPAN { get; set; }

		[DataMember(Name = "issuer")]
        [JsonPropertyName("issuer")]
        public string Issuer { get; set; }
		
		/// <summary>
		/// Nullable, so a payload without expiryDate leaves it null, whereas IssuerId falls back to
		/// 0 when its key is missing.
		/// </summary>
		[DataMember(Name = "expiryDate")]
        [JsonPropertyName("expiryDate")]
        public int? ExpiryDate { get; set; }

		[DataMember(Name = "panHash")]
        [JsonPropertyName("panHash")]
        public string PanHash { get; set; }

		[DataMember(Name = "issuerCountry")]
        [JsonPropertyName("issuerCountry")]
        public string IssuerCountry { get; set; }

        [DataMember(Name = "issuerId")]
        [JsonPropertyName("issuerId")]
        public int IssuerId { get; set; }

        [DataMember(Name = "paymentMethod")]
        [JsonPropertyName("paymentMethod")]
        public string PaymentMethod { get; set; }
    }
}
