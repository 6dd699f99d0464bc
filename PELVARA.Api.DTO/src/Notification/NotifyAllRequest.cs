/*
 * Request carrying one message text for a notify-all call, with inherited checksum fields.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotifyAllRequest : AbstractChecksumRequest
    {
        /// <summary>
        /// Required, so a missing message fails model validation.
        /// </summary>
        [Required]
        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
