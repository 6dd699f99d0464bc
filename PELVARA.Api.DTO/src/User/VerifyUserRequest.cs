/*
 * Obsolete checksum request carrying a single code string under the key code.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class VerifyUserRequest : AbstractChecksumRequest {
        [DataMember(Name = "code")]
        public string Code { get; set; }
    }
}
