/*
 * Response carrying the requested errors as an IEnumerable of SystemError under the key errors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class GetErrorListResponse
    {
        [DataMember(Name = "errors")]
        [JsonPropertyName("errors")]
        public IEnumerable<SystemError> Errors { get; set; }
    }
}
