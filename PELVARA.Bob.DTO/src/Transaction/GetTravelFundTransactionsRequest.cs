using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.TravelFund;

namespace PELVARA.Bob.DTO.Transaction
{
    /// <summary>
    /// Paged fund transaction query. BeginIndex is the offset and Limit is the page size, and both
    /// default to 0 when left out.
    /// </summary>
    [DataContract]
    public class GetTravelFundTransactionsRequest
    {
        /// <summary>
        /// Gets or sets the filter by value.
        /// </summary>
        [DataMember(Name = "filter")]
        [JsonPropertyName("filter")]
        public GetTravelFundTransactionsFilter Filter { get; set; }

        /// <summary>
        /// Gets the limit value.
        /// </summary>
        [DataMember(Name = "limit")]
        [JsonPropertyName("limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Gets or sets the beginIndex value.
        /// </summary>
        [DataMember(Name = "beginIndex")]
        [JsonPropertyName("beginIndex")]
        public int BeginIndex { get; set; }
    }

    /// <summary>
    /// The JSON keys here are the plural forms "fundTransactionTypes" and
    /// "fundTransactionStatuses", unlike GetTransactionsFilter. Time bounds left out default to
    /// DateTimeOffset.MinValue.
    /// </summary>
    [DataContract]
    public class GetTravelFundTransactionsFilter
    {
        /// <summary>
        /// Gets or sets the customer user identifier.
        /// </summary>
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }

        /// <summary>
        /// Gets or sets the begin of the time interval.
        /// </summary>
        [DataMember(Name = "fromTime")]
        [JsonPropertyName("fromTime")]
        public DateTimeOffset FromTime { get; set; }

        /// <summary>
        /// Gets or sets the end of the time interval.
        /// </summary>
        [DataMember(Name = "toTime")]
        [JsonPropertyName("toTime")]
        public DateTimeOffset ToTime { get; set; }

        /// <summary>
        /// Gets or sets the fund transaction types.
        /// </summary>
        [DataMember(Name = "fundTransactionTypes")]
        [JsonPropertyName("fundTransactionTypes")]
        public List<FundTransactionType> FundTransactionTypes { get; set; }

        /// <summary>
        /// Gets or sets the fund transaction statuses.
        /// </summary>
        [DataMember(Name = "fundTransactionStatuses")]
        [JsonPropertyName("fundTransactionStatuses")]
        public List<FundTransactionStatus> FundTransactionStatuses { get; set; }
    }
}
