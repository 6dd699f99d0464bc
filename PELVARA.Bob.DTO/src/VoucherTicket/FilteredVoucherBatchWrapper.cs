/*
 * Wraps a list of FilteredVoucherBatch rows with a TotalCount that is set separately from Batches,
 * so it need not equal the list's length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    [DataContract]
    public class FilteredVoucherBatchWrapper
    {
        [DataMember(Name = "batches")]
        [JsonPropertyName("batches")]
        public List<FilteredVoucherBatch> Batches { get; set; }

        [DataMember(Name = "totalCount")]
        [JsonPropertyName("totalCount")]
        public int TotalCount { get; set; }
    }
}
