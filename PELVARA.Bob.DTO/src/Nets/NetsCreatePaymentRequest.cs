/*
 * Obsolete request to create a Nets payment with string product ids. NetsCreatePaymentRequestV2
 * takes integer ids and adds an ActivateNow flag, and any use of this type raises a compiler
 * warning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Nets
{
    [Obsolete]
    [DataContract]
    public class NetsCreatePaymentRequest
    {
        [DataMember(Name = "amount")]
        public int Amount100 { get; set; }

        [DataMember(Name = "productIds")]
        public IList<string> ProductIds { get; set; }

        [DataMember(Name = "startOfValidity")]
        public DateTime? StartOfValidity { get; set; }

        [DataMember(Name = "reference")]
        public string Reference { get; set; }
    }
}
