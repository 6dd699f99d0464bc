/*
 * Obsolete checksum request carrying a shared secret, a long counter and an integer amount, the
 * same secret-and-counter pair that BuyTicketRequest sends.
 */
using System;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.User{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class FillTravelFundRequest : AbstractChecksumRequest {
        [DataMember(Name = "sharedSecret")]
        public string SharedSecret { get; set; }

        [DataMember(Name = "amount")]
        public int Amount { get; set; }

        [DataMember(Name = "counter")]
        public long Counter { get; set; }
    }
}
