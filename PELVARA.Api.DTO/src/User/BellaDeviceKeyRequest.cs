/*
 * Request shapes carrying a device identifier; the first inherits AbstractChecksumRequest, while
 * V2 is a plain object without that base.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaDeviceKeyRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "deviceIdentifier")]
        [JsonPropertyName("deviceIdentifier")]
        public string DeviceIdentifier { get; set; }
    }

    [DataContract]
    public class BellaDeviceKeyRequestV2
    {
        [DataMember(Name = "deviceIdentifier")]
        [JsonPropertyName("deviceIdentifier")]
        public string DeviceIdentifier { get; set; }
    }
}
