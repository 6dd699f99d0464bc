using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// One voucher code with its batch, owner, status and activation history.
    /// </summary>
    [DataContract]
    public class VoucherCodeInfo
    {
        [DataMember(Name = "batchId")]
        [JsonPropertyName("batchId")]
        public int BatchId { get; set; }

        [DataMember(Name = "voucherCode")]
        [JsonPropertyName("voucherCode")]
        public string VoucherCode { get; set; }

        /// <summary>
        /// Numeric id of the code, separate from the VoucherCode text shown to travellers.
        /// </summary>
        [DataMember(Name = "voucherCodeId")]
        [JsonPropertyName("voucherCodeId")]
        public int VoucherCodeId { get; set; }

        [DataMember(Name = "companyName")]
        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "departmentName")]
        [JsonPropertyName("departmentName")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// Read together with BlockedDate, which is set only when the code is blocked.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonPropertyName("status")]
        public VoucherCodeStatus Status { get; set; }

        /// <summary>
        /// If this voucher code has been blocked, otherwise null.
        /// </summary>
        [DataMember(Name = "blockedDate")]
        [JsonPropertyName("blockedDate")]
        public DateTime? BlockedDate { get; set; }

        /// <summary>
        /// When this voucher code has been used to issue tickets, this list contains information about these ticket issues, otherwise this is an empty list
        /// </summary>
        [DataMember(Name = "activations")]
        [JsonPropertyName("activations")]
        public List<VoucherCodeActivationInfo> Activations { get; set; }
    }
}
