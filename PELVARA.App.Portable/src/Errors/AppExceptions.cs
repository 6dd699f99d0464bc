/*
 * Declares the app's own exception types, each a plain subclass of Exception. Most only pass a
 * message, an inner exception or both to the base constructor. Two also carry data:
 * BellaUserRegisterException holds an hour count that it also writes into its message, and
 * GeneralErrorException holds the Error it was built from.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    /// <summary>
    /// No bearer token is stored for the user or device a call needs it for.
    /// </summary>
    public class BearerTokenMissing : Exception
    {
        public BearerTokenMissing(string message) : base(message) { }
    }

    public class RemoteNotificationHandleIsNullException : Exception
    {
        /// <summary>
        /// The inner exception is typed ArgumentNullException, so only that kind of cause can be
        /// wrapped here.
        /// </summary>
        public RemoteNotificationHandleIsNullException(string message, ArgumentNullException innerException) : base(message, innerException) { }
    }

    public class ItegrationTokenFailureException : Exception
    {
        /// <summary>
        /// Any exception can be the cause here; the message is passed through unchanged.
        /// </summary>
        public ItegrationTokenFailureException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ItegrationTokenProviderFailureException : Exception
    {
        public ItegrationTokenProviderFailureException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A saved favourite ticket names an addon that the product no longer offers.
    /// </summary>
    public class AddonFromFavoriteIsOutdatedException : Exception
    {
        /// <summary>
        /// No message is passed, so Message is the runtime's default text naming the type.
        /// </summary>
        public AddonFromFavoriteIsOutdatedException() : base() { }
    }

    public class CouldNotAddTravellersException : Exception
    {
        public CouldNotAddTravellersException(string message) : base(message) { }
    }

    /// <summary>
    /// The backend refused to register the device; a new device may register after
    /// RegisterNewDeviceIntervalHours hours.
    /// </summary>
    public class BellaUserRegisterException : Exception
    {
        public int RegisterNewDeviceIntervalHours { get; }

        /// <summary>
        /// For 24 the message reads: Registration refused; a new device may register after 24
        /// hours.
        /// </summary>
        public BellaUserRegisterException(int registerNewDeviceIntervalHours)
            : base($"Registration refused; a new device may register after {registerNewDeviceIntervalHours} hours")
        {
            RegisterNewDeviceIntervalHours = registerNewDeviceIntervalHours;
        }
    }

    public class AddonBoolCantParseException : Exception
    {
        public AddonBoolCantParseException() : base() { }
    }

    public class AddonCouldNotParseValue : Exception
    {
        public AddonCouldNotParseValue() : base() { }
    }

    public class ECDHSigningException : Exception
    {
        public ECDHSigningException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class FailedToSetMetaForAppCenterException : Exception
    {
        public FailedToSetMetaForAppCenterException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class UpdateFromNonBearerAppException : Exception
    {
        public UpdateFromNonBearerAppException(string message) : base(message) { }
    }

    public class SavedJourneyException : Exception
    {
        public SavedJourneyException(string message) : base(message) { }
    }

    public class FailedToCreateTimeDiffClientException : Exception
    {
        public FailedToCreateTimeDiffClientException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Carries an app error (<see cref="Error"/>) to the code that shows it.
    /// </summary>
    public class GeneralErrorException : Exception
    {
        public Error Error { get; }

        /// <summary>
        /// A null error is accepted. Message then falls back to the default text and Error stays
        /// null, so code that reads Error must allow for null.
        /// </summary>
        public GeneralErrorException(Error error) : base(error?.Message)
        {
            Error = error;
        }
    }

    public class EnumParseException : Exception
    {
        /// <summary>
        /// Like the other parameterless ones, it carries no detail beyond its type.
        /// </summary>
        public EnumParseException() : base() { }
    }
}
