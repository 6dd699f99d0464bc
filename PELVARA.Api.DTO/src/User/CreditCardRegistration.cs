/*
 * Obsolete response with the same counter and sharedSecret members as CreatedSharedSecret, plus a
 * registration URL whose property name differs from its key url.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class CreditCardRegistration
    {
        [DataMember(Name = "url")]
        public string RegistrationUrl { get; set; }

        [DataMember(Name = "counter")]
        public long Counter { get; set; }

        [DataMember(Name = "sharedSecret")]
        public string SharedSecret { get; set; }
    }
}
