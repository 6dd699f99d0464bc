/*
 * Requests creation of a Swish payment for a set of product ids, with an optional validity start,
 * an activation flag, a reference and the bearer token. Only Reference and BearerToken are
 * Required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishCreatePaymentRequestV3 : IWithBearerToken
    {
        /// <summary>
        /// Typed as string with no validation attributes, unlike the int Amount100 in
        /// InitiateSubscriptionCreationRequest, which carries MoneyRange.
        /// </summary>
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public string Amount100 { get; set; }

        [CollectionLength]
        [IdentifierFormat]
        [DataMember(Name = "productIds")]
        [JsonPropertyName("productIds")]
        public IList<int> ProductIds { get; set; }

        /// <summary>
        /// Nullable, so an omitted startOfValidity stays null. ActivateNow below is false when
        /// absent.
        /// </summary>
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
