/*
 * Gathers fraud events for one ticket and purchase: the validity start, a timestamp, a blacklist
 * flag, an Unmanaged integer, the customer's id and phone number, the events and related slim
 * tickets. The type has no serializer attributes, so its keys follow the property names.
 */
using System;
using System.Collections.Generic;
using PELVARA.Bob.DTO.Customer;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Bob.DTO.Fraud
{
    public class AggregatedFraudEventsResponse
    {
        [Identifier]
        public string TicketId { get; set; }

        [Identifier]
        public int TicketPurchaseId { get; set; }

        public DateTime? StartOfValidity { get; set; }

        public DateTime Timestamp { get; set; }

        public bool IsBlacklisted { get; set; }

        public int Unmanaged { get; set; }

        [Identifier]
        public int CustomerId { get; set; }
        public string CustomerPhoneNumber { get; set; }

        public IEnumerable<FraudEventResponse> Events { get; set; }

        public IList<TicketSlim> Tickets { get; set; }
    }
}
