using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// Request for one page of voucher batches; Limit and BeginIndex select the page after
    /// filtering and sorting.
    /// </summary>
    [DataContract]
    public class GetFilteredVoucherBatchesRequest
    {
        /// <summary>
        /// filter what the batches returned by GetFilteredVoucherBatchesResponse has to contain.
        /// </summary>
        [DataMember(Name = "filter")]
        [JsonPropertyName("filter")]
        public GetVoucherBatchesFilter Filter { get; set; }

        /// <summary>
        /// which property of FilteredVoucherBatch to sort by
        /// </summary>
        [DataMember(Name = "sortByColumn")]
        [JsonPropertyName("sortByColumn")]
        public string SortByColumn { get; set; }

        /// <summary>
        /// Sort ascending on true, descending on false.
        /// </summary>
        [DataMember(Name = "sortAscending")]
        [JsonPropertyName("sortAscending")]
        public bool SortAscending { get; set; }

        /// <summary>
        /// The maximum number of filtered voucher batches to return
        /// </summary>
        [DataMember(Name = "limit")]
        [JsonPropertyName("limit")]
        public int Limit { get; set; }

        /// <summary>
        /// From which index to start to include voucher batches to the list. Useful for paging.
        /// </summary>
        [DataMember(Name = "beginIndex")]
        [JsonPropertyName("beginIndex")]
        public int BeginIndex { get; set; }
    }
}
