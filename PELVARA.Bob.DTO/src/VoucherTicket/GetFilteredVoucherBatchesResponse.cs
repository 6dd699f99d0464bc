using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    /// <summary>
    /// One page of batches plus the count across all pages for the same filter.
    /// </summary>
    [DataContract]
    public class GetFilteredVoucherBatchesResponse
    {
        /// <summary>
        /// The filtered voucher batches, that respects any filter set in the request call
        /// </summary>
        [DataMember(Name = "filteredVoucherBatches")]
        [JsonPropertyName("filteredVoucherBatches")]
        public List<FilteredVoucherBatch> FilteredVoucherBatches { get; set; }

        /// <summary>
        /// The total sum of voucher batches with respect to any filter set in the request call, so it can be used for paging
        /// </summary>
        [DataMember(Name = "totalCount")]
        [JsonPropertyName("totalCount")]
        public int TotalCount { get; set; }
    }
}
