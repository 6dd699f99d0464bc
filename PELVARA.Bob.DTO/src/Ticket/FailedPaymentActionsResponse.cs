namespace PELVARA.Bob.DTO.Ticket
{
    /// <summary>
    /// Return valid actions for tickets that fails payment.
    /// </summary>
    public class FailedPaymentActionsResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether the ticket can be cancelled.
        /// </summary>
        public bool Cancellable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ticket can be refunded.
        /// </summary>
        public bool Refundable { get; set; }
    }
}
