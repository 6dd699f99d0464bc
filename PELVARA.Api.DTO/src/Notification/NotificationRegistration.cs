/*
 * Describes one notification registration as listed back to callers: an id, an ETag, an optional
 * expiry and a tag list, every field nullable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class NotificationRegistration
    {
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string? RegistrationId { get; set; }

        [DataMember(Name = "etag")]
        [JsonPropertyName("etag")]
        public string? ETag { get; set; }

        /// <summary>
        /// Unlike the other fields, this wire name starts with a capital letter, "Expiration".
        /// </summary>
        [DataMember(Name = "Expiration")]
        [JsonPropertyName("Expiration")]
        public DateTime? Expiration { get; set; }
        
        [DataMember(Name = "tags")]
        [JsonPropertyName("tags")]
        public IList<string>? Tags { get; set; }
    }
}
