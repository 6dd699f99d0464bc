/*
 * One detail row of a system error, holding the method, payload and status plus two messages: a
 * raw error message and a separate user-facing one.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class SystemErrorDetail
    {
        [DataMember(Name = "id")]
        [JsonPropertyName("id")]
        public long Id { get; set; }

        /// <summary>
        /// Nullable bool with three states: true, false, or null when no value is given.
        /// </summary>
        [DataMember(Name = "foundInBella")]
        [JsonPropertyName("foundInBella")]
        public bool? FoundInBella { get; set; }

        [DataMember(Name = "method")]
        [JsonPropertyName("method")]
        public string Method { get; set; }

        [DataMember(Name = "payload")]
        [JsonPropertyName("payload")]
        public string Payload { get; set; }

        /// <summary>
        /// Status is free text rather than an enum, so any string is accepted.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        [DataMember(Name = "errorMessage")]
        [JsonPropertyName("errorMessage")]
        public string ErrorMessage { get; set; }
        
        [DataMember(Name = "userFriendlyErrorMessage")]
        [JsonPropertyName("userFriendlyErrorMessage")]
        public string UserFriendlyErrorMessage { get; set; }
    }
}
