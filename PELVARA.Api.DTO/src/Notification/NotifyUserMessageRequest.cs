/*
 * Checksum request that carries one message string, keyed message, on top of the members of
 * AbstractChecksumRequest.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.Notification {
    [DataContract]
    public class NotifyUserMessageRequest : AbstractChecksumRequest {

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
