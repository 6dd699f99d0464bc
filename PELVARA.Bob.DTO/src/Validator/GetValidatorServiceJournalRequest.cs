/*
 * Carries the query for validator service journals: a certname, an entry id and the
 * includeOperational flag.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Validator
{
    [DataContract]
    public class GetValidatorServiceJournalRequest
    {
        [DataMember(Name = "includeOperational")]
        [JsonPropertyName("includeOperational")]
        public bool IncludeOperational { get; set; }

        [DataMember(Name = "certname")]
        [JsonPropertyName("certname")]
        public string Certname { get; set; }

        /// <summary>
        /// A plain int, so an omitted entryId arrives as 0.
        /// </summary>
        [DataMember(Name = "entryId")]
        [JsonPropertyName("entryId")]
        public int EntryId { get; set; }
    }
}
