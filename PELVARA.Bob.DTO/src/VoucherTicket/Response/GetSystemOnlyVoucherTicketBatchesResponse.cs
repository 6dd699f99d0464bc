/*
 * Wraps a list of VoucherTicketBatchSystemOnly records under the JSON key "systemOnlyBatches"; the
 * list stays null unless something assigns it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Response
{
    [DataContract]
    public class GetSystemOnlyVoucherTicketBatchesResponse
    {
        [DataMember(Name = "systemOnlyBatches")]
        [JsonPropertyName("systemOnlyBatches")]
        public List<VoucherTicketBatchSystemOnly> SystemOnlyBatches { get; set; }
    }
}
