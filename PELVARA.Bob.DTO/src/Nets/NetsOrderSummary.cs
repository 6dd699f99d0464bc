/*
 * Summary of an order's outcome: captured and credited amounts as ints, annulment and
 * authorization flags, and the authorization id. When a key is absent from the input, its flag
 * stays false and its amount stays 0.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsOrderSummary
    {
        [DataMember(Name = "amountCaptured")]
        [JsonPropertyName("amountCaptured")]
        public int AmountCaptured { get; set; }
        [DataMember(Name = "amountCredited")]
        [JsonPropertyName("amountCredited")]
        public int AmountCredited { get; set; }
        [DataMember(Name = "annulled")]
        [JsonPropertyName("annulled")]
        public bool Annulled { get; set; }
        [DataMember(Name = "annuled")]
        [JsonPropertyName("annuled")]
        public bool Annuled { get; set; }
        [DataMember(Name = "authorized")]
        [JsonPropertyName("authorized")]
        public bool Authorized { get; set; }
        [DataMember(Name = "authorizationId")]
        [JsonPropertyName("authorizationId")]
        public string AuthorizationId { get; set; }
    }
}
