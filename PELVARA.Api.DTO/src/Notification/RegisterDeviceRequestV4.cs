/*
 * Registers a device for push notifications by username instead of bearer token, with handle,
 * build, platform and optional disturbance subscription lines; it implements IRegisterRequest and
 * inherits checksum fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class RegisterDeviceRequestV4 : AbstractChecksumRequest, IRegisterRequest
    {
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string? RegistrationId { get; set; }

        [DataMember(Name = "handle")]
        [JsonPropertyName("handle")]
        public string? Handle { get; set; }

        [DataMember(Name = "build")]
        [JsonPropertyName("build")]
        public int Build { get; set; }

        [DataMember(Name = "platform")]
        [JsonPropertyName("platform")]
        public string? Platform { get; set; }

        /// <summary>
        /// Username takes the place of the bearer token used by the bearer registration requests
        /// and has no validation attribute.
        /// </summary>
        [DataMember(Name = "username")]
        [JsonPropertyName("username")]
        public string? Username { get; set; }
        
        [DataMember(Name = "disturbanceSubscriptionLines")]
        [JsonPropertyName("disturbanceSubscriptionLines")]
        public IList<int>? DisturbanceSubscriptionLines { get; set; }
    }
}
