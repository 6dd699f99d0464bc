using System; // For DateTime
using System.Collections.Generic; // For List<TransactionsAggregateTicketInfo>
using PELVARA.Bob.DTO.Fraud; // For TicketingEventActionStatus, TicketingEventStatus

namespace PELVARA.Bob.DTO.TransactionsAggregate
{
    /// <summary>
    /// Wrapping class for eagregate Fraud transactions.
    /// </summary>
    public class TransactionsAggregateFrauds
    {
        /// <summary>
        /// Its simple and unique.
        /// </summary>
        public int Id
        {
            // This class has no DataContract or JsonPropertyName attributes, so System.Text.Json
            // uses the C# property names as they stand and renaming any property changes the wire
            // format.
            get; set;
        }

        /// <summary>
        /// Tells when the transaction was initially created.
        /// </summary>
        public DateTime Created
        {
            get; set;
        }

        /// <summary>
        /// Tells when the transaction was last updated.
        /// </summary>
        public DateTime Updated
        {
            get; set;
        }

        /// <summary>
        /// The Ticket Action Status.
        /// </summary>
        public TicketingEventActionStatus ActionStatus
        {
            get; set;
        }

        /// <summary>
        /// The status of the ticket event.
        /// </summary>
        public TicketingEventStatus TicketingEventStatus
        {
            get; set;
        }

        /// <summary>
        /// The ticket ID (Global ticket ID).
        /// </summary>
        public string TicketId
        {
            get; set;
        }

        /// <summary>
        /// The ticket service ID.
        /// </summary>
        public string ServiceId
        {
            get; set;
        }

        /// <summary>
        /// The ticket zone ID.
        /// </summary>
        public string ZoneId
        {
            get; set;
        }

        /// <summary>
        /// The Ticket stop area ID.
        /// </summary>
        public string StopAreaId
        {
            get; set;
        }

        /// <summary>
        /// The ticket stop area name.
        /// </summary>
        public string StopAreaName
        {
            get; set;
        }

        /// <summary>
        /// The latitude.
        /// </summary>
        public decimal Latitude
        {
            // Decimal keeps the coordinate digits exact across serialization, without the binary
            // rounding a double would add.
            get; set;
        }

        /// <summary>
        /// The Longitude.
        /// </summary>
        public decimal Longitude
        {
            get; set;
        }

        /// <summary>
        /// TicketInfo collection.
        /// </summary>
        public List<TransactionsAggregateTicketInfo> TicketInfos
        {
            get; set;
        }

        /// <summary>
        /// Aggregated Customer order ID.
        /// </summary>
        public int OrderId
        {
            get; set;
        }

        /// <summary>
        /// Aggregated User ID.
        /// </summary>
        public int? UserId
        {
            // Nullable, so a fraud event may carry no user; OrderId is non-nullable and reads 0
            // when absent.
            get; set;
        }

        /// <summary>
        /// Aggregated User phone number.
        /// </summary>
        public string UserPhoneNumber
        {
            get; set;
        }
    }
}
