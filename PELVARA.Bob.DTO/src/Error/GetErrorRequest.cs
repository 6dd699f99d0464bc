/*
 * Request for one error by its long id, sent as errorId.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class GetErrorRequest
    {
        [DataMember(Name = "errorId")]
        [JsonPropertyName("errorId")]
        public long ErrorId { get; set; }
    }
}
