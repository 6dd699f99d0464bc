/*
 * Gathers what a new subscription needs: amount, product offer ids, payment method, reference,
 * customer email, an optional expiry date and a bearer token. Model validation checks the data
 * annotations on each field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Subscription
{
    [DataContract]
    public class InitiateSubscriptionCreationRequest : IWithBearerToken, IWithoutCustomerUserId
    {
        /// <summary>
        /// Travels under the wire name "amount" while the property is Amount100. Subscription
        /// exposes a property of the same name as "amount100".
        /// </summary>
        [Required]
        [MoneyRange]
        [DataMember(Name = "amount")]
        [JsonPropertyName("amount")]
        public int Amount100 { get; set; }

        [Required]
        [CollectionLength(1, 2)]
        [IdentifierFormat]
        [DataMember(Name = "productOfferIds")]
        [JsonPropertyName("productOfferIds")]
        public IList<int> ProductOfferIds { get; set; }

        [Required]
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }

        /// <summary>
        /// EnumDataType fails validation for any value that is not a defined Paymethod member, for
        /// example an integer cast into the enum that has no matching name.
        /// </summary>
        [Required]
        [EnumDataType(typeof(Paymethod))]
        [DataMember(Name = "paymethod")]
        [JsonPropertyName("paymethod")]
        public Paymethod Paymethod { get; set; }

        [Required]
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string Reference { get; set; }

        [Required]
        [DataMember(Name = "customerEmail")]
        [JsonPropertyName("customerEmail")]
        public string CustomerEmail { get; set; }

        /// <summary>
        /// Nullable and not Required, so an omitted expireDate stays null.
        /// </summary>
        [DataMember(Name = "expireDate")]
        [JsonPropertyName("expireDate")]
        public DateTime? ExpireDate { get; set; }
    }
}
