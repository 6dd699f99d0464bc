/*
 * Request for a code by phone number, with an optional device type. PhoneNumber is the only member
 * marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bella;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class CodeRequest
    {
        /// <summary>
        /// Not nullable, so when absent from input it deserializes as Guid.Empty.
        /// </summary>
        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public Guid DeviceId { get; set; }

        [Required]
        [DataMember(Name = "phoneNumber")]
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [EnumDataType(typeof(DeviceType))]
        [DataMember(Name = "deviceType")]
        [JsonPropertyName("deviceType")]
        public DeviceType? DeviceType { get; set; }
    }
}
