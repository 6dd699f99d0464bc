namespace PELVARA.Bob.DTO.Bella
{
    /// <summary>
    /// Each trailing comment gives the state an order may move from; Created is the only entry
    /// state.
    /// </summary>
    public enum OrderStatus   // In the valid direction
    {
        Created = 0,              // From nothing
        Authorized = 1,           // From Created 
        Ticketed = 2,             // From Authorized
        Captured = 3,             // From Ticketed
        Failed = 4,               // From Ticketed
        /// <summary>
        /// Credited is reachable from two states, so refund handling must accept both.
        /// </summary>
        Credited = 5,             // From Failed (authorized order)  or from captured  
        AuthorizationFailed = 6,  // From Authorized
        CaptureFailed = 7,         // From captured

        /// <summary>
        /// Values 8 to 16 mirror Swish outcomes rather than steps in the card flow.
        /// </summary>
        SwishUnknownError = 8,   // swish internal error
        SwishTimedOutBeforePaymentStarted = 9,   // swish internal error
        SwishPayerCancelledBankIdSigning = 10,   // swish interlal error
        SwishTransactionDeclined = 11,   // swish interlal error
        SwishDeclined = 12,   // swish interlal error
        SwishBankIdOngoing = 13,   // swish interlal error
        SwishBankIdError = 14,   // swish interlal error
        SwishInternalError = 15,   // swish interlal error

        /// <summary>
        /// The only Swish value that marks a successful payment.
        /// </summary>
        SwishPaymentReceived = 16    // successful payment
    }
}
