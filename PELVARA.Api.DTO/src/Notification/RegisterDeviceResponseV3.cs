/*
 * Obsolete response contract with the same single registrationId member as
 * RegisterDeviceResponseV2, declared as a separate type.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Notification {
    [Obsolete("This has been deprecated.")]
    [DataContract]
    public class RegisterDeviceResponseV3 {
        [DataMember(Name = "registrationId")]
        public string RegistrationId { get; set; }
    }
}
