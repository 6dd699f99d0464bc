/*
 * Login result returned to an app client: customer id, credit card flag, phone number, a secret,
 * and two timing settings for registering a new app bearer.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Login
{
    [DataContract]
    public class AppClientLoginResponse
    {
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int CustomerId { get; set; }

        [DataMember(Name = "hasCreditCard")]
        [JsonPropertyName("hasCreditCard")]
        public bool HasCreditCard { get; set; }

        /// <summary>
        /// PhoneNumber and Secret default to empty strings, so a response built without setting
        /// them serializes "" rather than null.
        /// </summary>
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; } = string.Empty;

        [DataMember(Name = "secret")]
        [JsonPropertyName("secret")]
        public string Secret { get; set; } = string.Empty;

        /// <summary>
        /// This interval is in hours while the next setting is in minutes; the suffixes in the wire
        /// names carry the unit.
        /// </summary>
        [DataMember(Name = "registerNewAppBearerIntervalHours")]
        [JsonPropertyName("registerNewAppBearerIntervalHours")]
        public int RegisterNewAppBearerIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewAppBearerInMinutes")]
        [JsonPropertyName("allowRegisterNewAppBearerInMinutes")]
        public int AllowRegisterNewAppBearerInMinutes { get; set; }
    }
}
