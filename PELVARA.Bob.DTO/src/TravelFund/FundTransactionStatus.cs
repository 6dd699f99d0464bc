namespace PELVARA.Bob.DTO.TravelFund
{
    /// <summary>
    /// Trailing comments name the state each one is entered from.
    /// </summary>
    public enum FundTransactionStatus   // In the valid direction
    {
        Unknown = -1,
        NotStarted = 0,         // From nothing
        Issued = 1,             // From NotStarted 
        Approved = 2,           // From Issued 
        Denied = 3,             // From Issued 
        InsufficientFunds = 4,  // From Issued 
        /// <summary>
        /// The comments refer to Authorized and Captured, which are not members of this enum.
        /// </summary>
        Failed = 5,             // From Authorized             Bad Hack since Captured is not yet reached

        Completed = 6,          // From Captured
        AuthorizationFailed = 7,// From Authorized
        CaptureFailed = 8,      // From Captured
        /// <summary>
        /// Credited may be reached from a failed or a captured transaction.
        /// </summary>
        Credited = 9,           // From Failed (authorized fundTransaction)  or from captured  

        /// <summary>
        /// Values from 10 on belong to the Swish flow.
        /// </summary>
        SwishCreated = 10,
        SwishFailureCredited = 11,

        SwishUnknownError = 12,   // swish internal error
        SwishTimedOutBeforePaymentStarted = 13,   // swish internal error
        SwishPayerCancelledBankIdSigning = 14,   // swish interlal error
        SwishTransactionDeclined = 15,   // swish interlal error
        SwishDeclined = 16,   // swish interlal error
        SwishBankIdOngoing = 17,   // swish interlal error
        SwishBankIdError = 18,   // swish interlal error
        SwishInternalError = 19,   // swish interlal error

        /// <summary>
        /// Only this value means the Swish money has arrived and the value transfer may go ahead.
        /// </summary>
        SwishPaymentReceived = 20    // swish order successfully paid, the value transfer can now take place
    }
}
