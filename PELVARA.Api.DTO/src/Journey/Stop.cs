/*
 * Holds a stop's id, name, Poi text and coordinate under PascalCase names shared by DataContract
 * and System.Text.Json; the class is marked Obsolete.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Journey
{
    [DataContract]
    [Obsolete("This has been deprecated.")]
    public class Stop
    {
        [DataMember]
        [JsonPropertyName("Id")]
        public string Id { get; set; }

        [DataMember]
        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [DataMember]
        [JsonPropertyName("Poi")]
        public string Poi { get; set; }

        /// <summary>
        /// Uses the Coordinate type, not the CoordinateV2 used by the other stop and point types in
        /// this namespace.
        /// </summary>
        [DataMember]
        [JsonPropertyName("Coord")]
        public Coordinate Coord { get; set; }
   }
}
