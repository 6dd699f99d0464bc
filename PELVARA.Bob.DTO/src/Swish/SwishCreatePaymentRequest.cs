/*
 * Obsolete Swish payment creation request in which both Amount100 and the product ids are strings.
 * SwishCreatePaymentRequestV2 switches the ids to integers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [Obsolete]
    [DataContract]
    public class SwishCreatePaymentRequest
    {
        [DataMember(Name = "amount")]
        public string Amount100 { get; set; }
        [DataMember(Name = "productIds")]
        public IList<string> ProductIds { get; set; }
        [DataMember(Name = "startOfValidity")]
        public DateTime? StartOfValidity { get; set; }
        [DataMember(Name = "reference")]
        public string Reference { get; set; }
    }
}
