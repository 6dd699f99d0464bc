/*
 * Enumerates the app's error kinds with implicit values that count up from zero, so Custom is 0,
 * Unknown is 1 and default(ErrorCode) is Custom. Inserting or reordering members renumbers every
 * member after that point, which matters wherever a code is stored or compared as an integer.
 */
namespace PELVARA.App.Portable.Errors;

public enum ErrorCode
{
    Custom,
    Unknown,
    NoInternetConnection,
    NoGPS,
    NoJourneyFound,
    NoJourneyInternetConnection,
    NoJourneyDataPresent,
    NoPosition,
    RegistrationFailed,
    NoUserRegistered,
    UserVerificationFailed,
    UserVerificationFailedWithNoInternetConnection,
    StartCreditCardRegistrationFailed,
    InvalidCreditCardDetails,
    InvalidInputRegistration,
    MaxNumberOfFavoritesReached,
    MaxNumberOfTicketsReached,
    VideoNotAllowed,
    ImageConversionFailed,
    NoCreditCardRegistered,
    SmsRecentlySent,
    RegistrationInvalid,
    RegistrationExpired,
    UnknownPhoneNumber,
    GeneralPurchaseError,
    PurchaseLimitReached,
    NoTicketTypeForJourney,
    InvalidTicketId,
    MyTicketsCouldNotBeLoaded,
    UnableToLoadUserInfo,
    NoTicketTypeForZones,
    NoTicketTypeByCode,
    CouldNotGetTicketType,
    FromAndToAreSame,
    GeneralSwishPurchaseError,
    GeneralNetsPurchaseError,
    UserBlacklisted
}
