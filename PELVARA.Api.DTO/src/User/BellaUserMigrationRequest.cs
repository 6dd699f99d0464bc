/*
 * Checksum request carrying one userId string, keyed userId, alongside the members inherited from
 * AbstractChecksumRequest.
 */
using PELVARA.Bob.DTO;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User
{
    [DataContract]
    public class BellaUserMigrationRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "userId")]
        public string UserId { get; set; }
    }
}
