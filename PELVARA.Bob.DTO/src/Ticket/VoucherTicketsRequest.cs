using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Alike Ticket request excepts that it states device ID
    /// instead of user ID
    /// </summary>
    [DataContract]
	public class VoucherTicketsRequest
    {
        /// <summary>
        /// result limit used to limit the number of tickets returned.
        /// </summary>
        [DataMember(Name = "limit")]
        public int Limit { get; set; }

        /// <summary>
        /// Shares TicketFilter with TicketsRequest; left unset it means All.
        /// </summary>
        [DataMember(Name = "filter")]
        public TicketFilter TicketFilter { get; set; }

        [DataMember(Name = "deviceId")]
        public string DeviceId { get; set; }
    }
}
