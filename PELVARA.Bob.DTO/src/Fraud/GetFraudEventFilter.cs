/*
 * Filter for fraud event queries: a time range, a sort key and a list of action statuses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetFraudEventFilter
    {
        /// <summary>
        /// DateTimeOffset is a value type, so an absent fromTime deserializes to its default, not
        /// null.
        /// </summary>
        [DataMember(Name = "fromTime")]
        public DateTimeOffset FromTime { get; set; }

        [DataMember(Name = "toTime")]
        public DateTimeOffset ToTime { get; set; }

        [DataMember(Name = "sortBy")]
        public string SortBy { get; set; }
        [DataMember(Name = "fraudStatus")] public IList<TicketingEventActionStatus> FraudStatus { get; set; }
    }
}
