/*
 * Generic envelope pairing any payload type with a checksum string, sent as "payload" and
 * "checksum".
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.PosRoi
{
    [DataContract]
    public class PosRoiRequest<T>
    {
        [DataMember(Name = "payload")]
        [JsonPropertyName("payload")]
        public T Payload { get; set; }

        /// <summary>
        /// The property name PayloadChecksum differs from its wire name "checksum".
        /// </summary>
        [DataMember(Name = "checksum")]
        [JsonPropertyName("checksum")]
        public string PayloadChecksum { get; set; }
    }
}
