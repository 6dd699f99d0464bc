using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// Criteria a batch must meet to be returned; the two dates bound the creation date
    /// inclusively.
    /// </summary>
    [DataContract]
    public class GetVoucherBatchesFilter
    {
        /// <summary>
        /// A search string that if not empty, filters by company and department names.
        /// </summary>
        [DataMember(Name = "companyDepartmentSearchString")]
        [JsonPropertyName("companyDepartmentSearchString")]
        public string CompanyDepartmentSearchString { get; set; }

        /// <summary>
        /// Filter batches created on or after this date
        /// </summary>
        [DataMember(Name = "fromDate")]
        [JsonPropertyName("fromDate")]
        public DateTime FromDate { get; set; }

        /// <summary>
        /// Filter batches created on or before this date
        /// </summary>
        [DataMember(Name = "toDate")]
        [JsonPropertyName("toDate")]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// A list of payment statuses that's used as a filter to the voucher batches. If the list is empty, all statuses
        /// are accepted.
        /// </summary>
        [DataMember(Name = "paymentStatuses")]
        [JsonPropertyName("paymentStatuses")]
        public List<VoucherTicketBatchPaymentStatus> PaymentStatuses { get; set; }
    }
}
