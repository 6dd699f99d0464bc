/*
 * Obsolete user status contract with a credit-card flag, email, phone number and uuid string.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.User{
    [Obsolete("This has been deprecated")]
    [DataContract]
    public class Status {
        /// <summary>
        /// The key creditcard differs from the property name HasCreditCard, and UuId is keyed uuid.
        /// </summary>
        [DataMember(Name="creditcard")]
        public bool HasCreditCard { get; set; }
        
        [DataMember(Name="email")]
        public string Email { get; set; }

        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber { get; set; }
        
        [DataMember(Name="uuid")]
        public string UuId { get; set; }
    }
}
