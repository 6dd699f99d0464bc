/*
 * Response wrapping the hospital appointments a search found. The list has no initialiser, so it
 * stays null unless set or deserialized.
 */
namespace PELVARA.Bob.DTO.HospitalTrips
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Text.Json.Serialization;

    [DataContract]
    public class SearchHospitalAppointmentsResponse
    {
        [DataMember(Name = "appointments")]
        [JsonPropertyName("appointments")]
        public List<HospitalAppointment> Appointments { get; set; }
    }
}
