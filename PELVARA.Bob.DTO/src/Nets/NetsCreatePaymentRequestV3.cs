/*
 * Request to start a payment for a list of products, checked by data annotations. The amount must
 * lie in the money range, product ids must form a bounded list of in-range identifiers, and
 * reference and bearer token are required, the token also length-checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsCreatePaymentRequestV3 : IWithBearerToken
    {
        /// <summary>
        /// The property Amount100 travels under the key amount.
        /// </summary>
        [MoneyRange]
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount100 { get; set; }

        /// <summary>
        /// A null list passes both attributes, so only a list that is present gets its length and
        /// its ids checked.
        /// </summary>
        [CollectionLength]
        [IdentifierFormat]
        [DataMember(Name = "productIds")]
        [JsonPropertyName("productIds")]
        public IList<int> ProductIds { get; set; }

        [DataMember(Name = "startOfValidity")]
        [JsonPropertyName("startOfValidity")]
        public DateTime? StartOfValidity { get; set; }

        [Required]
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string Reference { get; set; }

        [DataMember(Name = "activateNow")]
        [JsonPropertyName("activateNow")]
        public bool ActivateNow { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
    }
}
