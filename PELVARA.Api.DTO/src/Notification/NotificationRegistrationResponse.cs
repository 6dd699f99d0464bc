/*
 * One page of notification registrations plus the continuation token for fetching the next page.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotificationRegistrationResponse
    {
        /// <summary>
        /// Sent back as "ct"; the caller passes it in
        /// NotificationRegistrationRequest.ContinuationToken to continue.
        /// </summary>
        [DataMember(Name = "ct")]
        [JsonPropertyName("ct")]
        public string? ContinuationToken { get; set; }
        [DataMember(Name = "registrations")]
        [JsonPropertyName("registrations")]
        public IList<NotificationRegistration> Registrations { get; set; }
    }
}
