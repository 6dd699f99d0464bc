/*
 * Response to an add-ticket-event-action request. It adds a Success flag to whatever
 * BaseActivityResponse carries.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class AddTicketEventActionResponse : BaseActivityResponse
    {
        [DataMember(Name = "success")]
        [JsonPropertyName("success")]
        public bool Success { get; set; }
    }
}
