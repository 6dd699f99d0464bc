using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Transaction
{
    /// <summary>
    /// Count is carried apart from the list of travel fund transactions, so it can be a total
    /// rather than the length of this page.
    /// </summary>
    [DataContract]
    public class GetTravelFundTransactionsResponse
    {
        /// <summary>
        /// Gets the array of travel fund transactions.
        /// </summary>
        [DataMember(Name = "travelFundTransactions")]
        [JsonPropertyName("travelFundTransactions")]
        public List<TravelFundTransaction> TravelFundTransactions { get; set; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        [DataMember(Name = "count")]
        [JsonPropertyName("count")]
        public int Count { get; set; }
    }
}
