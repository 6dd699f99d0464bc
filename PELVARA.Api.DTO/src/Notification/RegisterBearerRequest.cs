/*
 * Registers a push notification handle for a bearer token, together with client build, platform
 * and the line numbers whose disturbances it subscribes to; it implements IRegisterRequest and
 * inherits checksum fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Api.DTO.Notification
{
    [DataContract]
    public class RegisterBearerRequest : AbstractChecksumRequest, IRegisterRequest
    {
        /// <summary>
        /// Nullable, so a request may omit the registration id.
        /// </summary>
        [DataMember(Name = "registrationId")]
        [JsonPropertyName("registrationId")]
        public string? RegistrationId { get; set; }

        [DataMember(Name = "handle")]
        [JsonPropertyName("handle")]
        public string? Handle { get; set; }

        /// <summary>
        /// Build is a non-nullable int, so an omitted build number arrives as 0.
        /// </summary>
        [DataMember(Name = "build")]
        [JsonPropertyName("build")]
        public int Build { get; set; }

        [DataMember(Name = "platform")]
        [JsonPropertyName("platform")]
        public string? Platform { get; set; }

        /// <summary>
        /// Has the format check but no Required attribute; whether a null token passes depends on
        /// BearerTokenFormat alone.
        /// </summary>
        [BearerTokenFormat]
        [DataMember(Name = "bearerToken")]
        [JsonPropertyName("bearerToken")]
        public string BearerToken { get; set; }
        
        [DataMember(Name = "disturbanceSubscriptionLines")]
        [JsonPropertyName("disturbanceSubscriptionLines")]
        public IList<int>? DisturbanceSubscriptionLines { get; set; }
    }
}
