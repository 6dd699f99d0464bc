/*
 * Error body for failed model validation. It defaults to status 400, a fixed title and type, and
 * an empty errors map.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [DataContract]
    public class ValidationErrorResponse
    {
        /// <summary>
        /// Maps each member name to its messages. Starting with an empty dictionary lets callers
        /// add entries without a null check.
        /// </summary>
        [DataMember(Name = "errors")]
        [JsonPropertyName("errors")]
        public Dictionary<string, string[]> Errors { get; set; } = new Dictionary<string, string[]>();

        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public string Type { get; set; } = "https://tools.ietf.org/html/rfc7231#section-6.5.1";

        [DataMember(Name = "title")]
        [JsonPropertyName("title")]
        public string Title { get; set; } = "One or more validation errors occurred";

        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public int Status { get; set; } = 400;
    }
}
