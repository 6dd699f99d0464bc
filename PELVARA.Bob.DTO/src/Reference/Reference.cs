/*
 * Pairs a ReferenceType with a string value. Both properties carry matching DataContract and JSON
 * names, so either serializer writes the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Reference
{
    [DataContract]
    public class Reference
    {
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public ReferenceType Type { get; set; }

        [DataMember(Name = "value")]
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
