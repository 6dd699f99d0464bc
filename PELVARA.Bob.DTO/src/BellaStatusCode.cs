namespace PELVARA.Bob.DTO
{
    /// <summary>
    /// Numeric values are the contract with callers, so existing members must keep their numbers;
    /// new codes take the next unused value. 60 is not assigned.
    /// </summary>
    public enum BellaStatusCode
    {
        Ok = 0,
        InvalidUser = 1,
        PspError = 2,
        InternalError = 3,
        BadRequestFormat = 4,
        OrderIsNull = 5,
        BobCatFailure = 6,
        BobCatNoMatchingProduct = 7,
        CreateManifestFailed = 8,
        IssueTicketFailed = 9,
        ProductNotRegistered = 10,
        TravelFundInsufficient = 11,
        IllegalOperatorCombination = 12,
        FilterUnderdeterminated = 13,
        CreditCardFundsInsufficient = 14,
        NetsAuthorizeFailed = 15,
        NetsCaptureFailed = 16,
        FailedToFindCreditCardForUser = 17,
        UserNotFound = 18,
        ValidationError = 19,
        InvalidOperation = 20,
        BadUserRequest = 21,
        FailedToGetProductSetupActivations = 22,
        FailedToStoreBellaTicket = 23,
        TicketNotFound = 24,
        InvalidSignature = 25,
        NetsUndefinedError = 26,
        NetsUndecipherableError = 27,
        NetsGeneral99Exception = 28,
        NetsInvalidCardNumber = 29,
        NetsTransactionNotFound = 30,
        NetsKIDInvalidOrFieldMissingPAN = 31,
        NetsOriginalTransactionRejected = 32,
        NetsTransactionAlreadyReversed = 33,
        NetsInternalFailure = 34,
        NetsNoTransaction = 35,
        NetsTransactionAlreadyProcessed = 36,
        NetsDeniedBy3DSecure = 37,
        NetsValidationException = 38,
        NetsRegisterFailed = 39,
        NetsBBSException = 40,
        ReadOnlyError = 41,
        NameAlreadyExists = 42,
        ZonesNotConnected = 43,
        InvalidState = 44,
        DeactivatedUser = 45,
        FailedToAttachTicketToCode = 46,
        SwishFailedToCreatePaymentRequest = 47,
        SwishNotPaid = 48,
        SwishFailedToCreateRefund = 49,
        SendQuotaExceeded = 50,
        SwishNotActivated = 51,
        SwishUnknownError = 52,
        SwishTimedOutBeforePaymentStarted = 53,
        SwishPayerCancelledBankIdSigning = 54,
        SwishTransactionDeclined = 55,
        SwishDeclined = 56,
        SwishBankIdOngoing = 57,
        SwishBankIdError = 58,
        SwishInternalError = 59,
        /// <summary>
        /// Value 60 is skipped; a new code should not reuse it unless every consumer treats it as
        /// unassigned.
        /// </summary>
        UserBlacklisted = 61,
        CreditCardRegistrationNotFound = 62,
        SwishCallbackNotReceived = 63,
        ProcessingTicketTimedOut = 64,
        IllegalAmountProvided = 65,

        /// <summary>
        /// A new transfer is not allowed since the ticket has been transferred already. 
        /// </summary>
        TicketTransferFurtherNotAllowed = 66,
        /// <summary>
        /// Ticket transfer requests are only allowed within 10 minutes after the ticket was acquired.
        /// </summary>
        TicketTransferNotAllowed = 67,
        /// <summary>
        /// Ticket transfer requests are only allowed within a certain timeframe, between the ticket was acquired and 10 minutes after.
        /// </summary>
        TicketTransferTimeIntervalError = 68,
        /// <summary>
        /// User searching for likewise, not be able to find the user searched for on the manual search.
        /// </summary>
        TicketTransferUserNotFound = 69,
        /// <summary>
        /// Ticket transfer requests are only allowed on tickets with a ticket type productCode. 
        /// </summary>
        TicketTransferNoTicketFound = 70,
        /// <summary>
        /// Sending to self is not allowed.
        /// </summary>
        TicketTransferSendToSelfNotAllowed = 71,
        /// <summary>
        /// Ticket not found in Redis
        /// </summary>
        TicketTypeCodeNotFoundInRedis = 72,
        /// <summary>
        /// From here the codes continue from 73 without gaps up to 84.
        /// </summary>
        BearerNotFound = 73,
        BearerNotActive = 74,
        BearerClaimedByAnotherUser = 75,
        ClaimedBearerCantIssueHospitalTicket = 76,
        TravelFundAccountNotFound = 77,
        TravelFundTransactionNotFound = 78,
        TravelFundCaptureFailed = 79,
        TravelFundServiceNotAvailable = 80,
        CustomerAlreadyMigrated = 81,
        TicketTransferCanNotReceive = 82,
        TicketCannotBeActivated = 83,
        OperationCanceled = 84,


        // -- Sweden B2B

        SubscriptionNotFound = 90,
        CompleteSubscriptionCreationNotAllowed = 91,
        CreateSubscriptionFailed = 92,

        /// <summary>
        /// There are missing tickets in the request
        /// </summary>
        SubscriptionMissingTickets = 93,

        CancelSubscriptionFailed = 94,

        CancelSubscriptionNotAllowed = 95,


        /// <summary>
        /// If get active or all subscriptions failed
        /// </summary>
        GetSubscriptionsFailed = 96,

        /// <summary>
        /// Could not get order from NETS after order check api was sending acknowledged state.
        /// Internal error between customer and Nets
        /// </summary>
        NetsQueryFailed = 97,

        /// <summary>
        /// Could not store credit card in Bob database
        /// </summary>
        DbStoreFailed = 98,

        /// <summary>
        /// This credit card is permanently revoked
        /// </summary>
        NetsCreditCardPermanentlyBlocked = 99,

        /// <summary>
        /// The credit card is temporarily blocked for 24 hours, after x (max setting value) number of bad attemps
        /// </summary>
        NetsCreditCardTemprarilyBlocked = 100,

        /// <summary>
        /// Credit card not found
        /// </summary>
        CreditCardNotFound = 101,

        /// <summary>
        /// User is blacklisted or deactivated
        /// </summary>
        UserBlacklistedOrDeactivated = 102,

        /// <summary>
        /// OnBehalfOfUser not added when creating user credit card registration
        /// </summary>
        UserCreditCardError = 103,

        /// <summary>
        /// OnBehalfOfUser not added when creating user credit card registration authorize
        /// </summary>
        NetsAuthorizeUserCreditCardError = 104,

        /// <summary>
        /// OnBehalfOfUser not added when creating user credit card registration capture
        /// </summary>
        NetsCaptureUserCreditCardError = 105,

        CertificateNotFound = 106,
        CertificateClaimedByAnotherUser = 107,

        /// <summary>
        /// The credit card registration is temporarily blocked for 24 hours, after x (max setting value) number of bad attemps
        /// </summary>
        RegistrationTemporarilyBlocked = 108,
    }

}
