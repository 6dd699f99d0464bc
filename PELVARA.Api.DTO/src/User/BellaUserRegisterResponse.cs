/*
 * Registration responses: both return a user id and a result flag, and the unversioned one also
 * returns a device-registration interval in hours and a wait in minutes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaUserRegisterResponseV2
    {
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }


        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public bool Result { get; set; }

    }

    [DataContract]
    public class BellaUserRegisterResponse
    {
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }


        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public bool Result { get; set; }

        /// <summary>
        /// Hours here, while the next field is in minutes, so clients must convert each unit on its
        /// own.
        /// </summary>
        [DataMember(Name = "registerNewDeviceIntervalHours")]
        [JsonPropertyName("registerNewDeviceIntervalHours")]
        public int RegisterNewDeviceIntervalHours { get; set; }

        [DataMember(Name = "allowRegisterNewDeviceInMinutes")]
        [JsonPropertyName("allowRegisterNewDeviceInMinutes")]
        public int AllowRegisterNewDeviceInMinutes { get; set; }
    }
}
