/*
 * Obsolete response holding a shared secret, its counter as a long, and a verification URL string,
 * each under its camel-case key.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class CreatedSharedSecret
    {
        [DataMember(Name = "counter")]
        public long Counter { get; set; }

        [DataMember(Name = "verificationUrl")]
        public string VerificationUrl { get; set; }

        [DataMember(Name = "sharedSecret")]
        public string SharedSecret { get; set; }
    }
}
