/*
 * Summarizes a Swish job over a date range: credited and total counts for funds and for tickets,
 * plus the list of credit events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishJobInfoResponse
    {
        [DataMember(Name = "fromDate")]
        public DateTime FromDate { get; set; }

        [DataMember(Name = "toDate")]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Each credited count is paired with the total count of the same kind further down.
        /// </summary>
        [DataMember(Name = "creditedFundCnt")]
        public int CreditedFundCnt { get; set; }

        [DataMember(Name = "creditedTicketCnt")]
        public int CreditedTicketCnt { get; set; }

        [DataMember(Name = "totalFundCnt")]
        public int TotalFundCnt { get; set; }

        [DataMember(Name = "totalTicketCnt")]
        public int TotalTicketCnt { get; set; }

        [DataMember(Name = "events")]
        public List<SwishJobCreditEvent> Events { get; set; }
    }
}
