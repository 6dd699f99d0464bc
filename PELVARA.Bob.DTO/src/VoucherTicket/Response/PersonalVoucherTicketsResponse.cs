/*
 * Wraps a list of AvailablePersonalVoucherTickets under "personalVoucherTickets"; the property is
 * typed as IList, so callers may assign any list implementation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.VoucherTicket.Response
{
    [DataContract]
    public class PersonalVoucherTicketsResponse
    {
        [DataMember(Name = "personalVoucherTickets")]
        [JsonPropertyName("personalVoucherTickets")]
        public IList<AvailablePersonalVoucherTickets> PersonalVoucherTickets { get; set; }
    }
}
