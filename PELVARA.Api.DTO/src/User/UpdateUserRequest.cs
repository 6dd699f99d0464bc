/*
 * Obsolete checksum request whose only own member is an email string keyed email.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class UpdateUserRequest : AbstractChecksumRequest {
        [DataMember(Name = "email")]
        public string Email { get; set; }
    }
}
