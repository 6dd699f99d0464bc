/*
 * Defines the app's named exception types, so callers can catch each failure by its type rather
 * than by its message text. All but one derive directly from Exception and add no members.
 * BackendChecksumErrorException derives from BackendErrorException and passes its backend error
 * DTO to that base. Some types take only a parameterless constructor, so their Message is the
 * framework default. CantFindIconException and NFCException wrap an inner exception under a fixed
 * message, while the rest take caller text or nothing.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    public class AddonDoNotMatchException : Exception
    {
        /// <summary>
        /// There is no message parameter, so code that handles this type should rely on the type
        /// and not on its text.
        /// </summary>
        public AddonDoNotMatchException() : base() { }
    }

    public class AttestChallengeMissingAttributes : Exception
    {
        public AttestChallengeMissingAttributes(string message) : base(message) { }
    }

    public class AttestException : Exception
    {
        public AttestException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Takes the same Api.DTO.Error.BackendError as its base, so a handler for
    /// BackendErrorException also catches this checksum case.
    /// </summary>
    public class BackendChecksumErrorException : BackendErrorException
    {
        public BackendChecksumErrorException(Api.DTO.Error.BackendError error) : base(error) { }
    }

    /// <summary>
    /// Translated when bearer token is re-registered
    /// </summary>
    public class BearerTokenFoundAgain : Exception
    {
        /// <summary>
        /// Offers both a parameterless constructor and one that takes text, so a handler cannot
        /// rely on Message being set.
        /// </summary>
        public BearerTokenFoundAgain() : base() { }

        public BearerTokenFoundAgain(string text) : base(text) { }
    }

    public class BuyableProductMissingActivationTypeException : Exception
    {
        public BuyableProductMissingActivationTypeException(string msg) : base(msg) { }
    }

    public class CantFindIconException : Exception
    {
        public CantFindIconException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// This overload keeps the original failure as InnerException and uses the fixed message
        /// "Cant find Icon". The other overload takes caller text and keeps no inner exception.
        /// </summary>
        public CantFindIconException(Exception innerException)
            : base("Cant find Icon", innerException)
        {
        }
    }

    public class CertificateMissingException : Exception
    {
        public CertificateMissingException(string msg) : base(msg) { }
    }

    public class FillTravelFundReferenceKeyMissingException : Exception
    {
        public FillTravelFundReferenceKeyMissingException(string msg) : base(msg) { }
    }

    public class KeyChainReadException : Exception
    {
        public KeyChainReadException(string message) : base(message)
        {
        }
    }

    public class MissingConfigurationException : Exception
    {
        public MissingConfigurationException(string msg) : base(msg) { }
    }

    public class NetsException : Exception
    {
        public NetsException(string message) : base(message)
        {
        }
    }
    public class NFCException : Exception
    {
        /// <summary>
        /// Only an inner exception is accepted, so the message is always "NFC failed" and the cause
        /// is found in InnerException.
        /// </summary>
        public NFCException(Exception innerException)
            : base("NFC failed", innerException)
        {
        }
    }

    public class NoMatchingResultFoundException : Exception
    {
        public NoMatchingResultFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Parameterless only, so the type is the sole signal.
    /// </summary>
    public class NonVerifiedUserMissingException : Exception
    {
        public NonVerifiedUserMissingException() : base() { }
    }

    public class NotificationPermissionNotPermittedException : Exception
    {
        /// <summary>
        /// Both constructors exist, so Message may be the default text or caller text.
        /// </summary>
        public NotificationPermissionNotPermittedException() : base() { }
        public NotificationPermissionNotPermittedException(string message) : base(message) { }
    }

    public class PKSuppressionFailException : Exception
    {
        public PKSuppressionFailException() : base() { }
    }

    public class PredefinedTicketNoTypeException : Exception
    {
        public PredefinedTicketNoTypeException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Parameterless only, so no request detail travels with it.
    /// </summary>
    public class SendGetForBearerDataEx : Exception
    {
        public SendGetForBearerDataEx() : base() { }
    }

	public class SigningCertificateDataNotFound : Exception
	{
		/// <summary>
		/// Parameterless only, so the message is the framework default.
		/// </summary>
		public SigningCertificateDataNotFound() : base() { }
	}

    public class SMSCodeNotSentException : Exception
    {
        public SMSCodeNotSentException(string msg) : base(msg) { }
    }

    public class TabBarAppearanceException : Exception
    {
        public TabBarAppearanceException(string msg) : base(msg)
        {
        }
    }

    public class TooManyRequestException : Exception
    {
        public TooManyRequestException(string message) : base(message) { }
    }

    public class UserNotLoggedInException : Exception
    {
        public UserNotLoggedInException(string message) : base(message) { }
    }

    /// <summary>
    /// Translated into .ULExceptionLoggedInToFund 
    /// </summary>
    public class UserNotLoggedInForTravelFundException : Exception
    {
        /// <summary>
        /// Parameterless only, so any message text for the user has to come from the code that
        /// handles it.
        /// </summary>
        public UserNotLoggedInForTravelFundException() : base() { }
    }

    public class ValueNotFoundException : Exception
    {
        public ValueNotFoundException(string msg) : base(msg) { }
    }
}
