using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class VoucherCodeActivationInfo
    {
        /// <summary>
        /// The time when this voucher code was activated. Activation means that the voucher code has been scanned as step
        /// 1 of 2 when turning a voucher code into a ticket (or pickup code). When it has been activated, it can no longer be deleted.
        /// </summary>
        [DataMember(Name = "activatedDate")]
        [JsonPropertyName("activatedDate")]
        public DateTime? ActivatedDate { get; set; }

        /// <summary>
        /// Marked as an identifier; null until a customer activates the code.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerId")]
        [JsonPropertyName("customerId")]
        public int? CustomerId { get; set; }

        /// <summary>
        /// Phone number and device of the activating customer; either may be absent.
        /// </summary>
        [DataMember(Name = "customerPhoneNumber")]
        [JsonPropertyName("customerPhoneNumber")]
        public string CustomerPhoneNumber { get; set; }

        [DataMember(Name = "deviceId")]
        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }
    }
}
