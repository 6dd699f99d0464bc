/*
 * Same shape as BellaUserMigrationRequest: a checksum request whose only own member is a userId
 * string.
 */
using PELVARA.Bob.DTO;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaUserResetMigrationRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "userId")]
        public string UserId { get; set; }
    }
}
