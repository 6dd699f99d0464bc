/*
 * Obsolete checksum request carrying one URL string, sent under the key url, beyond its inherited
 * members.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class VerifySharedSecretRequest : AbstractChecksumRequest {
        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
