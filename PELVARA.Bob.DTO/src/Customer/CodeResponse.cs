/*
 * Response carrying a token string, sent on the wire as bearer rather than under the property
 * name.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class CodeResponse
    {
        [DataMember(Name = "bearer")]
        [JsonPropertyName("bearer")]
        public string BearerToken { get; set; }
    }
}
