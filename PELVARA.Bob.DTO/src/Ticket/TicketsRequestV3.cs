/*
 * Asks for tickets by a list of bearer tokens, with an optional user id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class TicketsRequestV3
    {
        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int? UserId { get; set; }

        /// <summary>
        /// Required rejects a null list. CollectionLength receives the ValidationSettings minimum
        /// and maximum bearer token collection constants, so those constants decide which list
        /// sizes are accepted.
        /// </summary>
        [Required]
        [CollectionLength(ValidationSettings.MinBearerTokenCollectionLength, ValidationSettings.MaxBearerTokenCollectionLength)]
        [BearerTokenFormat]
        [DataMember(Name = "bearerTokens")]
        [JsonPropertyName("bearerTokens")]
        public List<string> BearerTokens { get; set; } = null!;
    }
}
