/*
 * Obsolete checksum request carrying only a reference string, under the same key reference that
 * BuyTicketRequest sends.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User
{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class VerifyTicketRequest : AbstractChecksumRequest
    {
        [DataMember(Name = "reference")]
        public string Reference { get; set; }
    }
}
