/*
 * Request to create a Nets payment: an integer Amount100, integer product ids, an optional start
 * of validity, a reference and an ActivateNow flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Nets
{
    [DataContract]
    public class NetsCreatePaymentRequestV2
    {
        [DataMember(Name = "amount")]
        public int Amount100 { get; set; }

        [DataMember(Name = "productIds")]
        public IList<int> ProductIds { get; set; }

        /// <summary>
        /// Nullable, so a request may leave the start of validity unset.
        /// </summary>
        [DataMember(Name = "startOfValidity")]
        public DateTime? StartOfValidity { get; set; }

        [DataMember(Name = "reference")]
        public string Reference { get; set; }

        [DataMember(Name = "activateNow")]
        public bool ActivateNow { get; set; }
    }
}
