/*
 * Paged query for notification registrations, optionally filtered by tag, with inherited checksum
 * fields.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotificationRegistrationRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "tag")]
        [JsonPropertyName("tag")]
        public string? Tag { get; set; }

        /// <summary>
        /// Top is a plain int, so an omitted value arrives as 0.
        /// </summary>
        [DataMember(Name = "top")]
        [JsonPropertyName("top")]
        public int Top { get; set; }

        /// <summary>
        /// Sent as the short name "ct"; it pairs with the ContinuationToken returned in
        /// NotificationRegistrationResponse.
        /// </summary>
        [DataMember(Name = "ct")]
        [JsonPropertyName("ct")]
        public string? ContinuationToken { get; set; }
    }
}
