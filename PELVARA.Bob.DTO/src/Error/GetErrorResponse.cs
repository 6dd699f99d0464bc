/*
 * Response wrapping a single SystemError under the key error.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class GetErrorResponse
    {
        [DataMember(Name = "error")]
        [JsonPropertyName("error")]
        public SystemError Error { get; set; }
    }
}
