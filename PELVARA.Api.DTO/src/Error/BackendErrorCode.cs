/*
 * Numeric error codes used by the API and the app, grouped under comment headings by the service
 * that raises them. The groups are a few general codes, then travel planning, zones, payment,
 * vouchers, search, notification, the internal Bella backend, security, and a block of codes the
 * app raises itself. Every member has an explicit value, so neither the order in the source nor
 * inserting a member shifts existing numbers. The headings are only comments: the numeric ranges
 * follow them loosely, and some sections are not in ascending order. An integer that matches no
 * member can still be cast to this type, and its ToString then gives just the number.
 */
namespace PELVARA.Api.DTO.Error
{
    public enum BackendErrorCode
    {
        /// <summary>
        /// Zero is the default value of an enum field, so an unset code reads as UnknownError, not
        /// as None further down.
        /// </summary>
        UnknownError = 0,

        /// <summary>
        /// General request checks, numbered 1 to 3 ahead of every service heading.
        /// </summary>
        InvalidChecksum = 1,
        InvalidPardfameter = 2, // [Sic] Typo also in interface.
        InvalidDate = 3,

        /// <summary>
        /// Its number equals HTTP status 410 Gone, and it stands alone between the general and
        /// travel planning codes.
        /// </summary>
        GoneEndpoint = 410,

        // Travel Planning Service:
        InvalidDirection = 505,
        /// <summary>
        /// Travel planning codes run consecutively from 505 to 507.
        /// </summary>
        InvalidTrafficTypes = 506,
        DefaultTrafficTypeNotFound = 507,

        // Zone Service:
        NoZonesSpecified = 601,

        /// <summary>
        /// Zone codes run consecutively from 601 to 603.
        /// </summary>
        NoTicketTypeForZones = 602,

        NoTicketTypeByCode = 603,

        // Payment Service:
        UnknownPaymentProviderError = 10000,

        /// <summary>
        /// Payment codes lie between 10000 and 10042 but skip 10004, 10014, 10017 to 10019, 10036
        /// to 10039 and 10041. A new code must avoid every value already taken, because two members
        /// with one value become aliases and ToString may return either name.
        /// </summary>
        InvalidPaymentProviderParameter = 10001,

        AuthenticationError = 10002,

        InternalError = 10003,

        InvalidCountryId = 10005,

        InvalidAppId = 10006,

        NoCreditCardRegistered = 10007,

        NoPayPalAccountConnected = 10008,

        NoEmailRegistered = 10009,

        SmsRecentlySent = 10010,

        RegistrationCodeInvalid = 10011,

        RegistrationCodeExpired = 10012,

        InvalidTravelFundAmount = 10013,

        AppUserNotFound = 10015,

        CancelCreditcardRecurringRequestFailed = 10016,

        InvalidPaymentMethod = 10020,

        InvalidPhoneNumber = 10021,

        InvalidGiftId = 10022,

        InvalidGiftReceiver = 10023,

        OperatorNotFound = 10024,

        PointOfSaleNotFound = 10025,

        AppNotFound = 10026,

        InvalidTimestampFormat = 10027,

        NoMoreTransactionsAvailable = 10028,

        InvalidProject = 10029,

        InvalidTicketType = 10030,

        InvalidPrice = 10031,

        TransactionNotFound = 10032,

        PaymentMethodRefused = 10033,

        OpeningHoursNotFound = 10034,

        PaymentBlockedByRules = 10035,

        ZoneValidityMissmatch = 10040,

        InvalidBuyCounter = 10042,


        // Voucher Service:
        UnknownHospitalVoucherProviderError = 11001,

        // Don't know:
        InvalidVoucherCode = 10202,

        /// <summary>
        /// Codes 10202 to 10208 sit numerically among the payment codes although they are listed
        /// after the voucher code 11001; callers see only the value, never the heading.
        /// </summary>
        TicketTemplateNotExist = 10203,

        InvalidHospitalVoucherCode = 10204,

        AppointmentsMissingForHospitalVoucherCode = 10205,

        CaptureFailedForHospitalVoucherCode = 10206,

        IssueHospitalTicketFailed = 10207,

        ActivateHospitalTicketFailed = 10208,

        /// <summary>
        /// PaymentsDisabled at 10900 is far from its neighbours and closes the group before search.
        /// </summary>
        PaymentsDisabled = 10900,


        // Search service:
        UnknownSearchProviderError = 20000,

        /// <summary>
        /// Search codes are not in ascending order in the source: 20200, 20202 and 20260 appear
        /// after larger values. This changes nothing, since every value is explicit.
        /// </summary>
        FromAndToAreSame = 20300,

        InvalidFromOrTo = 20320,

        ToIdNotFound = 20322,

        FromIsOutOfRange = 20500,

        ToIsOutOfRange = 20501,

        FromAndToIsOutOfRange = 20502,

        JourneyDateIsOutsideInterval = 20260,

        NoJourneyFound = 20550,

        NoJourneyPathFound = 20560,

        DatabaseVersionHasChanged = 20570,

        InvalidStopPointId = 20200,

        InvalidStopPointQueryString = 20202,


        // Notification Service:

        /// <summary>
        /// Replaced with <see cref="NotificationError.UnsupportedNotificationPlatform"/>.
        /// </summary>
        UnsupportedNotificationPlatform = 801,

        /// <summary>
        /// 964 sits in the hundreds like the notification code 801 above it, far below the other
        /// service ranges.
        /// </summary>
        UnknownPosRoiError = 964,


        // Bella, internal:
        UnknownBellaError = 30000,

        /// <summary>
        /// Bella codes begin right after the unknown-error code 30000 and mostly count up by one;
        /// 30060 and 30085 to 30089 have no member.
        /// </summary>
        InvalidUser = 30001,

        PspError = 30002,

        BellaInternalError = 30003,

        BadRequestFormat = 30004,

        OrderIsNull = 30005,

        BobCatFailure = 30006,

        BobCatNoMatchingProduct = 30007,

        CreateManifestFailed = 30008,

        IssueTicketFailed = 30009,

        ProductNotRegistered = 30010,

        TravelFundInsufficient = 30011,

        IllegalOperatorCombination = 30012,

        FilterUnderdeterminated = 30013,

        CreditCardFundsInsufficient = 30014,

        NetsAuthorizeFailed = 30015,

        NetsCaptureFailed = 30016,

        FailedToFindCreditCardForUser = 30017,

        UserNotFound = 30018,

        ValidationError = 30019,

        InvalidOperation = 30020,

        BadUserRequest = 30021,

        FailedToGetProductSetupActivations = 30022,

        FailedToStoreBellaTicket = 30023,

        TicketNotFound = 30024,

        InvalidSignature = 30025,

        NetsUndefinedError = 30026,

        NetsUndecipherableError = 30027,

        NetsGeneral99Exception = 30028,

        NetsInvalidCardNumber = 30029,

        NetsTransactionNotFound = 30030,

        NetsKIDInvalidOrFieldMissingPAN = 30031,

        NetsOriginalTransactionRejected = 30032,

        NetsTransactionAlreadyReversed = 30033,

        NetsInternalFailure = 30034,

        NetsNoTransaction = 30035,

        NetsTransactionAlreadyProcessed = 30036,

        NetsDeniedBy3DSecure = 30037,

        NetsValidationException = 30038,

        NetsRegisterFailed = 30039,

        NetsBBSException = 30040,

        ReadOnlyError = 30041,

        NameAlreadyExists = 30042,

        ZonesNotConnected = 30043,

        InvalidState = 30044,

        DeactivatedUser = 30045,

        FailedToAttachTicketToCode = 30046,

        SwishFailedToCreatePaymentRequest = 30047,

        SwishNotPaid = 30048,

        SwishFailedToCreateRefund = 30049,

        SendQuotaExceeded = 30050,

        SwishNotActivated = 30051,

        SwishUnknownError = 30052,

        SwishTimedOutBeforePaymentStarted = 30053,

        SwishPayerCancelledBankIdSigning = 30054,

        SwishTransactionDeclined = 30055,

        SwishDeclined = 30056,

        SwishBankIdOngoing = 30057,

        SwishBankIdError = 30058,

        SwishInternalError = 30059,

        UserBlacklisted = 30061,

        CreditCardRegistrationNotFound = 30062,

        SwishCallbackNotReceived = 30063,

        ProcessingTicketTimedOut = 30064,

        IllegalAmountProvided = 30065,

        TicketTransferFurtherNotAllowed = 30066,

        TicketTransferNotAllowed = 30067,

        TicketTransferTimeIntervalError = 30068,

        TicketTransferUserNotFound = 30069,

        TicketTransferNoTicketFound = 30070,

        TicketTransferSendToSelfNotAllowed = 30071,

        TicketTypeCodeNotFoundInRedis = 30072,

        BearerNotFound = 30073,

        BearerNotActive = 30074,

        BearerClaimedByAnotherUser = 30075,

        ClaimedBearerCantIssueHospitalTicket = 30076,

        TravelFundAccountNotFound = 30077,

        TravelFundTransactionNotFound = 30078,

        TravelFundCaptureFailed = 30079,

        TravelFundServiceNotAvailable = 30080,

        CustomerAlreadyMigrated = 30081,

        TicketTransferCanNotReceive = 30082,

        TicketCannotBeActivated = 30083,

        OperationCanceled = 30084,

        SubscriptionNotFound = 30090,

        CompleteSubscriptionCreationNotAllowed = 30091,

        CreateSubscriptionFailed = 30092,

        SubscriptionMissingTickets = 30093,

        CancelSubscriptionFailed = 30094,

        CancelSubscriptionNotAllowed = 30095,

        GetSubscriptionsFailed = 30096,

        NetsQueryFailed = 30097,

        DbStoreFailed = 30098,

        NetsCreditCardPermanentlyBlocked = 30099,

        NetsCreditCardTemprarilyBlocked = 30100,

        CreditCardNotFound = 30101,

        /// <summary>
        /// This is a distinct code from UserBlacklisted (30061) and DeactivatedUser (30045), so
        /// code that checks for either of those does not match this one.
        /// </summary>
        UserBlacklistedOrDeactivated = 30102,

        UserCreditCardError = 30103,

        NetsAuthorizeUserCreditCardError = 30104,

        NetsCaptureUserCreditCardError = 30105,

        CertificateNotFound = 30106,

        CertificateClaimedByAnotherUser = 30107,

        RegistrationTemporarilyBlocked = 30108,

        RegistrationStoppedByAttestation = 30109,

        // Security samling 2017
        UnknownSecurityError = 40000,

        /// <summary>
        /// Security codes count up by one from 40000 to 40007, and ContentServiceError and the
        /// voucher code after it continue at 40008 and 40009.
        /// </summary>
        ClientCertificateMissing = 40001,

        HeaderValidationFailed = 40002,

        InvalidHeaderHash = 40003,

        ClientCertificateValidationFailed = 40004,

        DeviceIdMismatch = 40005,

        RequestOutOfDate = 40006,

        ChecksumReplayError = 40007,

        // Content Infrastructure
        ContentServiceError = 40008,


        // NEW TICKETS
        VoucherNotAllowedForNonAnonymous = 40009,

        // Codes the app handles that the list above lacks.
        ApiRequestFailedWithUnknownBackendErrorCode = 41001,
        /// <summary>
        /// App-side codes run without gaps from 41001 to 41047, above every backend code except
        /// None.
        /// </summary>
        CodeListFromWebshopWasEmpty = 41002,
        CodeListFromWebshopWasEmptyAfterParsing = 41003,
        CodeListReturnedLessThanOneProduct = 41004,
        FeedbackWasNotSent = 41005,
        FvyServiceNotAvailable = 41006,
        GetJourneyFromSatelightSessionInvalid = 41007,
        GetJourneyFromSatelligSessionCouldNotBeFound = 41008,
        GetJourneyInvalidDateWasReceived = 41009,
        GetJourneyInvalidZone = 41010,
        GetJourneyNoJourneyFound = 41011,
        GetJourneyNoStopFound = 41012,
        GetTicketNoTicketPurchased = 41013,
        GetTicketNoTicketsForValueCode = 41014,
        GetTicketPollerParseJSONError = 41015,
        GetTicketPollerTimedOut = 41016,
        GetTicketPollerUnknownError = 41017,
        GetTicketValueCodeAlreadyUsed = 41018,
        GetTicketValueCodeExpired = 41019,
        GetTicketValueCodeInvalid = 41020,
        GetTicketValueCodeNotFound = 41021,
        GetTicketWebShopTimedOut = 41022,
        GetTicketWebShopTransactionCancelled = 41023,
        GetTicketWebShopTransactionFailed = 41024,
        GetTicketWebShopTransactionNotFound = 41025,
        GetTicketWebShopTransactionsNullOrEmpty = 41026,
        /// <summary>
        /// Names here mix upper snake case with Pascal case. The member name is the text that
        /// ToString and a string enum converter produce, so renaming a member changes that text
        /// even though its number stays the same.
        /// </summary>
        INVALID_SIGNATURE_OR_COUNTER = 41027,
        INVALID_TOKEN = 41028,
        INVALID_USER_SECRET = 41029,
        InvalidNINumber = 41030,
        LocalStopsPressDataHasNotBeenLoadedYet = 41031,
        PAYMENT_TIMED_OUT = 41032,
        PermitAllInFileDoesNotExist = 41033,
        SatelightEmpty = 41034,
        SatelightNotAvailable = 41035,
        SatelightSerivceNotRunning = 41036,
        SearchJourney_SavedJourneyLost = 41037,
        SingleTicketNotAvailableInFavorites = 41038,
        TOKEN_ERROR = 41039,
        TokenErrorBackendAlreadyExists = 41040,
        TokenErrorInvalidLength = 41041,
        TokenErrorPersonalnumberNotValid = 41042,
        USER_AUTHENTICATION_FAILED = 41043,
        WebShopFvyTransactionsNotAvailable = 41044,
        WebshopNotOpenedSinceServiceNotAvailable = 41045,
        WebshopZoneNotOpenedSinceServiceNotAvailable = 41046,
        /// <summary>
        /// Highest app-side code at 41047; None, just below it, takes 100000, which no other member
        /// approaches.
        /// </summary>
        AccountRequired = 41047,

        // Internal BOB.

        None = 100000
    }
}
