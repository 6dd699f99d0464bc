/*
 * Per-customer fraud summary holding the customer's id and phone number, a timestamp, an Unmanaged
 * integer and the latest fraud event, with no serializer attributes.
 */
using System;
using PELVARA.Bob.DTO.Ticket;

namespace PELVARA.Bob.DTO.Fraud
{
    public class CustomerOverviewResponse
    {
        [Identifier]
        public int CustomerId { get; set; }
        public string CustomerPhoneNo { get; set; }
        public DateTime Timestamp { get; set; }
        public int Unmanaged { get; set; }
        public FraudEventResponse Latest { get; set; }
    }
}
