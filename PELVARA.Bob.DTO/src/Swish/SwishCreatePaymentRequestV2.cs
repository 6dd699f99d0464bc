/*
 * Request to create a Swish payment with integer product ids, an optional start of validity, a
 * reference and an ActivateNow flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishCreatePaymentRequestV2 
    {
        /// <summary>
        /// Amount100 is a string here, unlike the int in NetsCreatePaymentRequestV2.
        /// </summary>
        [DataMember(Name = "amount")]
        public string Amount100 { get; set; }
        [DataMember(Name = "productIds")]
        public IList<int> ProductIds { get; set; }
        [DataMember(Name = "startOfValidity")]
        public DateTime? StartOfValidity { get; set; }
        [DataMember(Name = "reference")]
        public string Reference { get; set; }
        [DataMember(Name = "activateNow")]
        public bool ActivateNow { get; set; }
    }
}
