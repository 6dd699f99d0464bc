/*
 * Generic request envelope pairing a typed Payload with a header, user id and checksum, each keyed
 * alike for DataContractSerializer and System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;
using System.ComponentModel.DataAnnotations;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO
{
    [DataContract]
    public class BellaRequest<T>
    {
        [DataMember(Name = "header")]
        [JsonPropertyName("header")]
        public SignableHeader Header { get; set; }

        [Identifier]
        [IdentifierFormat]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        /// <summary>
        /// Required fails model validation when Payload is null; a value-type T is never null, so
        /// for such a T this check always passes.
        /// </summary>
        [Required]
        [DataMember(Name = "payload")]
        [JsonPropertyName("payload")]
        public T Payload { get; set; }

        [DataMember(Name = "checksum")]
        [JsonPropertyName("checksum")]
        public string PayloadChecksum { get; set; }
    }
}
