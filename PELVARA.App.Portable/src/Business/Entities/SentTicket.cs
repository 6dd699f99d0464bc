/*
 * Records a ticket sent to another phone number as an SQLite row: the ticket's id, product name,
 * price, recipient and send time.
 */
using System;
using SQLite;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// A ticket this device transferred to another phone number, kept for the transaction history.
    /// </summary>
    public class SentTicket : IUsedTicket
    {
        /// <summary>
        /// sqlite-net needs a parameterless constructor to build rows read from the table.
        /// </summary>
        public SentTicket()
        {
        }

        public SentTicket(BellaTicket ticket, string phoneNumber)
        {
            TicketId = ticket.Id;
            // Null when the ticket has no product category.
            PruductName = ticket.ProductCategory?.Name;
            Price = ticket.Price;
            TicketSentToPhoneNumber = phoneNumber;
            // The send time is TimeDifferenceHelper's adjusted UTC now rather than
            // DateTime.UtcNow.
            TicketSentTime = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int TicketId { get; set; }

        public string PruductName { get; set; }

        public int Price { get; set; }

        public string TicketSentToPhoneNumber { get; set; }

        public DateTime TicketSentTime { get; set; }
    }
}
