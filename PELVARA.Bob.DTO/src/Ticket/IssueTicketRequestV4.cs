/*
 * Carries a request to issue a ticket for one or more products, with the payment method, price,
 * validity start, correlation id and optional bearer token. The correlation id and bearer token
 * are exposed through the two shared interfaces. Each property is written under the same
 * camel-case key for both DataContract serialization and System.Text.Json, so the two wire formats
 * match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class IssueTicketRequestV4 : IWithBearerToken, IWithCorrelationId
    {
        [CollectionLength]
        [IdentifierFormat]
        [DataMember(Name = "productIds")]
        [JsonPropertyName("productIds")]
        public IList<int> ProductIds { get; set; } = null!;
        
        [DataMember(Name = "activateNow")]
        [JsonPropertyName("activateNow")]
        public bool ActivateNow { get; set; }
        
        [DataMember(Name = "startOfValidity")]
        [JsonPropertyName("startOfValidity")]
        public DateTimeOffset? StartOfValidity { get; set; }

        /// <summary>
        /// EnumDataType fails validation for a number that is not a defined Paymethod member. A
        /// bare enum property would otherwise accept such a number from the payload.
        /// </summary>
        [EnumDataType(typeof(BellaProduct.Paymethod))]
        [DataMember(Name = "paymethod")]
        [JsonPropertyName("paymethod")]
        public BellaProduct.Paymethod Paymethod { get; set; }
        
        [DataMember(Name = "reference")]
        [JsonPropertyName("reference")]
        public string? Reference { get; set; }
        
        [MoneyRange]
        [DataMember(Name = "price100")]
        [JsonPropertyName("price100")]
        public int Price100 { get; set; }
        
        /// <summary>
        /// The null! default only quiets the compiler, and Required still rejects a null, empty or
        /// whitespace value when the model is validated.
        /// </summary>
        [Required]
        [CorrelationIdFormat]
        [DataMember(Name = "correlationId")]
        [JsonPropertyName("correlationId")]
        public string CorrelationId { get; set; } = null!;
        
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string? BearerToken { get; set; }
    }
}
