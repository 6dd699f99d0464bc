/*
 * Obsolete response contract holding only a registration id string, serialized under the key
 * registrationId.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Notification {
    [Obsolete("This has been deprecated.")]
    [DataContract]
    public class RegisterDeviceResponseV2 {
        [DataMember(Name = "registrationId")]
        public string RegistrationId { get; set; }
    }
}
