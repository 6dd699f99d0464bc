/*
 * Request to search hospital appointments by one personal identity number, sent as a single string
 * with no validation attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.HospitalTrips
{
    [DataContract]
    public class SearchHospitalAppointmentRequest
    {
        [DataMember(Name = "personalIdentityNumber")]
        [JsonPropertyName("personalIdentityNumber")]
        public string PersonalIdentityNumber { get; set; }
    }
}
