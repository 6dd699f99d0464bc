/*
 * One hospital appointment as exchanged over the wire: when it was planned and last updated, an
 * optional activation time and an optional count. Activated and Count may be absent, while Planned
 * and Updated always hold a value, the type default if none was sent.
 */
namespace PELVARA.Bob.DTO.HospitalTrips
{
    using System;
    using System.Runtime.Serialization;
    using System.Text.Json.Serialization;

    [DataContract]
    public class HospitalAppointment
    {
        [DataMember(Name = "activated")]
        [JsonPropertyName("activated")]
        public DateTime? Activated { get; set; }

        [DataMember(Name = "planned")]
        [JsonPropertyName("planned")]
        public DateTime Planned { get; set; }

        [DataMember(Name = "updated")]
        [JsonPropertyName("updated")]
        public DateTime Updated { get; set; }

        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int? Count { get; set; }
    }
}
