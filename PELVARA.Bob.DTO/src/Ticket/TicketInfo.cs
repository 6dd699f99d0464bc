/*
 * Ties one ticket entry to its record id, product offer id, ticket id, fare definition id and
 * operator. Ticket holds a list of these, and like Ticket this class is marked Obsolete.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [Obsolete]
    [DataContract]
    public class TicketInfo
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Both string ids are non-nullable with a null! default, so a payload missing either key
        /// still leaves null here despite the declared type.
        /// </summary>
        [DataMember(Name = "bobProductOfferId")]
        [JsonPropertyName("bobProductOfferId")]
        public string BobProductOfferId { get; set; } = null!;

        [DataMember(Name = "bobTicketId")]
        [JsonPropertyName("bobTicketId")]
        public string BobTicketId { get; set; } = null!;

        [DataMember(Name = "fareDefId")]
        [JsonPropertyName("fareDefId")]
        public int FareDefId { get; set; }
        
        [DataMember(Name = "operator")]
        [JsonPropertyName("operator")]
        public ProductDefinitions.Operator Operator { get; set; } 
    }
}
