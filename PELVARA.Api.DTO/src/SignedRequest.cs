/*
 * Generic envelope pairing a SignableHeader with a typed payload, serialized as "header" and
 * "payload", and inheriting the AbstractChecksumRequest base.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Api.DTO
{
    [DataContract]
    public class SignedRequest<T> : AbstractChecksumRequest
    {


        [DataMember(Name = "header")]
        [JsonPropertyName("header")]
        public SignableHeader Header { get; set; }

        [DataMember(Name = "payload")]
        [JsonPropertyName("payload")]
        public T Payload { get; set; }
    }

}
