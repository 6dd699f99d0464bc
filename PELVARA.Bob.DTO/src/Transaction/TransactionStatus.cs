namespace PELVARA.Bob.DTO.Transaction
{
    public enum TransactionStatus
    {
        /// <summary>
        /// Trailing comments name the state each one is entered from.
        /// </summary>
        Created = 0,              // From nothing
        Authorized = 1,           // From Created
        Ticketed = 2,             // From Authorized
        Captured = 3,             // From Ticketed
        Failed = 4,               // From Ticketed
        Credited = 5,             // From Failed (authorized transaction)  or from captured  
        AuthorizationFailed = 6,  // From Authorized
        CaptureFailed = 7,        // From captured
        // Nets specific
        Approved = 10,            // From Created
        Completed = 11,           // From Approved                  
        /// <summary>
        /// No source state is given for values 12 to 15.
        /// </summary>
        Denied = 12,
        InsufficientFunds = 13,
        Issued = 14,
        Unknown = 15
    }
}
