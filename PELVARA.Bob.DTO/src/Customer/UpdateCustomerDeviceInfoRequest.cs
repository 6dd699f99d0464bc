using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class UpdateCustomerDeviceInfoRequest : IWithCustomerUserId
    {
        /// <summary>
        /// This is a public field, not a property; JsonInclude makes System.Text.Json serialize it.
        /// </summary>
        [DataMember(Name = "customerDeviceInfo")]
        [JsonPropertyName("customerDeviceInfo")]
        [JsonInclude]
        public CustomerDeviceInfo CustomerDeviceInfo;

        /// <summary>
        /// JsonIgnore keeps this out of the JSON because the value travels inside
        /// CustomerDeviceInfo.CustomerId. If CustomerDeviceInfo is null, both the getter and the
        /// setter throw NullReferenceException.
        /// </summary>
        [JsonIgnore]
        public int CustomerUserId 
        { 
            get=> CustomerDeviceInfo.CustomerId;
            set=> CustomerDeviceInfo.CustomerId = value;
        }
    }
}
