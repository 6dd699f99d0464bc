/*
 * Represents an app error as a code plus a user-facing message taken from the Strings resources.
 * The code constructor looks the message up through getMessage, while the string constructor keeps
 * a caller-supplied message under the Custom code. The static properties are shortcuts that build
 * a fresh Error on every read, and since both properties have private setters an Error cannot
 * change after it is built. Callers usually pass these around as IError, the interface shared with
 * ValidationError.
 */
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.Errors
{
    public class Error : IError
    {
        /// <summary>
        /// Code is assigned first and the message is resolved once and stored, so the text reflects
        /// the resource value at construction time, not when it is later shown.
        /// </summary>
        public Error(ErrorCode errorCode)
        {
            Code = errorCode;
            Message = getMessage(errorCode);
        }
        
        /// <summary>
        /// Maps each known code to its resource string; codes with no case, including Unknown and
        /// Custom, fall through to the default and get the generic unknown-error text.
        /// </summary>
        private string getMessage(ErrorCode errorCode)
        {
            switch (errorCode)
            {
                case ErrorCode.FromAndToAreSame:
                    return Strings.errorFromAndToAreSame;
                // NoInternetConnection reuses the service-information fetch failure text rather
                // than a string of its own.
                case ErrorCode.NoInternetConnection:
                    return Strings.errorServiceInformationFetchFailed;
                case ErrorCode.NoGPS:
                    return Strings.errorNoGps;
                case ErrorCode.NoJourneyFound:
                    return Strings.errorNoJourneyFound;
                // The journey variant of a lost connection shows the text about loading later
                // trips, not the general connection text used above.
                case ErrorCode.NoJourneyInternetConnection:
                    return Strings.errorLoadingLaterTrips;
                case ErrorCode.NoJourneyDataPresent:
                    return Strings.errorNoJourneydataPresent;
                // NoPosition shows the missing location permission text, which differs from the
                // NoGPS text just above it.
                case ErrorCode.NoPosition:
                    return Strings.errorNoAppPermissionLocation;
                case ErrorCode.RegistrationFailed:
                    return Strings.errorRegistrationFailed;
                case ErrorCode.NoUserRegistered:
                    return Strings.errorNoUserRegistered;
                case ErrorCode.UserVerificationFailed:
                    return Strings.errorUserVerificationFailed;
                case ErrorCode.UserVerificationFailedWithNoInternetConnection:
                    return Strings.errorUserVerificationFailedWithNoInternetConnection;
                case ErrorCode.StartCreditCardRegistrationFailed:
                    return Strings.errorStartCreditCardRegistrationFailed;
                case ErrorCode.InvalidCreditCardDetails:
                    return Strings.errorInvalidCreditCardDetails;
                case ErrorCode.InvalidInputRegistration:
                    return Strings.errorInvalidInputRegistration;
                case ErrorCode.MaxNumberOfFavoritesReached:
                    return Strings.errorMaxNumberOfFavoritesReached;
                case ErrorCode.MaxNumberOfTicketsReached:
                    return Strings.errorMaxNumberOfTicketsReached;
                case ErrorCode.VideoNotAllowed:
                    return Strings.errorVideoNotAllowed;
                case ErrorCode.ImageConversionFailed:
                    return Strings.errorImageConversionFailed;
                case ErrorCode.NoCreditCardRegistered:
                    return Strings.errorNoCreditCardRegistered;
                case ErrorCode.SmsRecentlySent:
                    return Strings.errorSmsRecentlySent;
                case ErrorCode.RegistrationInvalid:
                    return Strings.errorRegistrationInvalid;
                case ErrorCode.RegistrationExpired:
                    return Strings.errorRegistrationExpired;
                case ErrorCode.UnknownPhoneNumber:
                    return Strings.errorUnknownPhoneNumber;
                case ErrorCode.GeneralPurchaseError:
                    return Strings.errorGeneralPurchaseError;
                case ErrorCode.PurchaseLimitReached:
                    return Strings.errorPurchaseLimitReached;
                case ErrorCode.NoTicketTypeForJourney:
                    return Strings.errorNoTicketTypeForJourney;
                case ErrorCode.InvalidTicketId:
                    return Strings.errorInvalidTicketId;
                case ErrorCode.MyTicketsCouldNotBeLoaded:
                    return Strings.errorMyTicketsCouldNotBeLoaded;
                case ErrorCode.UnableToLoadUserInfo:
                    return Strings.errorUnableToLoadUserInfo;
                case ErrorCode.NoTicketTypeForZones:
                    return Strings.errorNoTicketTypeForZones;
                case ErrorCode.NoTicketTypeByCode:
                    return Strings.errorNoTicketTypeByCode;
                case ErrorCode.CouldNotGetTicketType:
                    return Strings.errorCouldNotGetTicketType;
                case ErrorCode.GeneralSwishPurchaseError:
                    return Strings.errorGeneralSwishPurchaseError;
                case ErrorCode.GeneralNetsPurchaseError:
                    return Strings.errorGeneralNetsPurchaseError;
                // A code added to ErrorCode without a case here still compiles and gets the
                // unknown-error text, so any new code needs its own case to show a specific
                // message.
                default:
                    return Strings.errorUnknown;
            }
        }
        
        /// <summary>
        /// For messages built at the call site; the text is kept exactly as given, with no lookup
        /// and no null check, and Code becomes Custom so it is distinct from resource-backed
        /// errors.
        /// </summary>
        public Error(string message)
        {
            Message = message;
            Code = ErrorCode.Custom;
        }

        public ErrorCode Code { get; private set; }
        
        public string Message { get; private set; }

        /// <summary>
        /// Each shortcut is an expression-bodied property, so every read allocates a new Error; two
        /// reads are never the same reference, so compare errors by Code.
        /// </summary>
        public static Error FromAndToAreSame => new Error(ErrorCode.FromAndToAreSame);
        
        public static Error NoInternetConnection => new Error(ErrorCode.NoInternetConnection);
        
        public static Error NoGps => new Error(ErrorCode.NoGPS);

        public static Error NoJourneyFound => new Error(ErrorCode.NoJourneyFound);

        public static Error NoJourneyInternetConnection => new Error(ErrorCode.NoJourneyInternetConnection);

        public static Error NoJourneyDataPresent => new Error(ErrorCode.NoJourneyDataPresent);

        public static Error NoPosition => new Error(ErrorCode.NoPosition);

        /// <summary>
        /// Unknown has no case in getMessage, so it always ends up with the default unknown-error
        /// text.
        /// </summary>
        public static Error Unknown => new Error(ErrorCode.Unknown);

        public static Error RegistrationFailed => new Error(ErrorCode.RegistrationFailed);

        public static Error NoUserRegistered => new Error(ErrorCode.NoUserRegistered);

        public static Error UserVerificationFailed => new Error(ErrorCode.UserVerificationFailed);

        public static Error UserVerificationFailedWithNoInternetConnection => new Error(ErrorCode.UserVerificationFailedWithNoInternetConnection);

        public static Error StartCreditCardRegistrationFailed => new Error(ErrorCode.StartCreditCardRegistrationFailed);

        public static Error InvalidCreditCardDetails => new Error(ErrorCode.InvalidCreditCardDetails);

        public static Error InvalidInputRegistration => new Error(ErrorCode.InvalidInputRegistration);

        public static Error MaxNumberOfFavoritesReached => new Error(ErrorCode.MaxNumberOfFavoritesReached);

        public static Error MaxNumberOfTicketsReached => new Error(ErrorCode.MaxNumberOfTicketsReached);

        public static Error VideoNotAllowed => new Error(ErrorCode.VideoNotAllowed);

        public static Error ImageConversionFailed => new Error(ErrorCode.ImageConversionFailed);

        public static Error NoCreditCardRegistered => new Error(ErrorCode.NoCreditCardRegistered);

        public static Error SmsRecentlySent => new Error(ErrorCode.SmsRecentlySent);

        public static Error RegistrationInvalid => new Error(ErrorCode.RegistrationInvalid);

        public static Error RegistrationExpired => new Error(ErrorCode.RegistrationExpired);

        public static Error UnknownPhoneNumber => new Error(ErrorCode.UnknownPhoneNumber);

        public static Error GeneralPurchaseError => new Error(ErrorCode.GeneralPurchaseError);
        /// <summary>
        /// GeneralNetsPurchaseError has a message case in getMessage but no shortcut here, so
        /// callers need the code constructor for it.
        /// </summary>
        public static Error GeneralSwishPurchaseError => new Error(ErrorCode.GeneralSwishPurchaseError);

        /// <summary>
        /// These two shortcuts carry an Error suffix that their codes, NoTicketTypeForZones and
        /// NoTicketTypeByCode, do not.
        /// </summary>
        public static Error NoTicketTypeForZonesError => new Error(ErrorCode.NoTicketTypeForZones);

        public static Error NoTicketTypeByCodeError => new Error(ErrorCode.NoTicketTypeByCode);

        public static Error PurchaseLimitReached => new Error(ErrorCode.PurchaseLimitReached);

        public static Error NoTicketTypeForJourney => new Error(ErrorCode.NoTicketTypeForJourney);

        public static Error InvalidTicketId => new Error(ErrorCode.InvalidTicketId);

        public static Error MyTicketsCouldNotBeLoaded => new Error(ErrorCode.MyTicketsCouldNotBeLoaded);

        public static Error UnableToLoadUserInfo => new Error(ErrorCode.UnableToLoadUserInfo);
        /// <summary>
        /// Typed as IError rather than Error, so callers see only the interface members unless they
        /// cast the result back to Error.
        /// </summary>
        public static IError CouldNotGetTicketType => new Error(ErrorCode.CouldNotGetTicketType);
    }
}
