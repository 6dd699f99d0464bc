/*
 * Names one candidate starting place by its id and stop type, all as strings, under PascalCase
 * names shared by both serializers; the class is marked Obsolete.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class StartPoint
    {
        [DataMember]
        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [DataMember]
        [JsonPropertyName("Id")]
        public string Id { get; set; }

        [DataMember]
        [JsonPropertyName("StopType")]
        public string StopType { get; set; }
    }
}
