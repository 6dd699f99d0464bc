/*
 * Records one entry in a validator service journal: a comment, a status, a user id, the AdminUser
 * who performed it and the creation time.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.AdminUsers;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class ValidatorServiceJournalLog
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Holds the Id of the ValidatorServiceJournal this entry belongs to.
        /// </summary>
        [DataMember(Name = "validatorServiceJournalId")]
        [JsonPropertyName("validatorServiceJournalId")]
        public int ValidatorServiceJournalId { get; set; }

        [DataMember(Name = "comment")]
        [JsonPropertyName("comment")]
        public string Comment { get; set; }

        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public int Status { get; set; }

        /// <summary>
        /// Sent as a nested AdminUser object next to the bare UserId, and null when it is not
        /// filled.
        /// </summary>
        [DataMember(Name = "performedByAdminUser")]
        [JsonPropertyName("performedByAdminUser")]
        public AdminUser PerformedByAdminUser { get; set; }

        [DataMember(Name = "created")]
        [JsonPropertyName("created")]
        public DateTime Created { get; set; }
    }
}
