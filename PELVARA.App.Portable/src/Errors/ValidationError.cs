/*
 * Represents a form validation error as a code and a user message, parallel to Error but using its
 * own ValidationErrorCode set. The code constructor resolves the message from the Strings
 * resources through getMessage, while the string constructor stores a caller message under Custom.
 * The static properties each return a new instance, and ValidationException wraps one so it can
 * travel through a throw.
 */
using PELVARA.App.Portable.Business.Interfaces;

namespace PELVARA.App.Portable.Errors
{
    public class ValidationError : IError
    {
        public ValidationErrorCode Code { get; private set; }

        public string Message { get; private set; }

        public ValidationError(ValidationErrorCode errorCode)
        {
            Code = errorCode;
            Message = getMessage(errorCode);
        }

        /// <summary>
        /// Custom keeps the message exactly as given; it is not looked up or checked for null.
        /// </summary>
        public ValidationError(string message)
        {
            Code = ValidationErrorCode.Custom;
            Message = message;
        }

        /// <summary>
        /// Codes with no case, including Custom, fall to the default unknown-error text; a code
        /// added without a case here gets that text too.
        /// </summary>
        private string getMessage(ValidationErrorCode errorCode)
        {
            switch (errorCode)
            {
                case ValidationErrorCode.RequiredField:
                    return Strings.errorRequiredField;
                case ValidationErrorCode.NotANumber:
                    return Strings.errorNotANumber;
                case ValidationErrorCode.NotAnEmail:
                    return Strings.errorNotAnEmail;
                // This code takes its text from the registration terms prompt rather than from an
                // error string.
                case ValidationErrorCode.AcceptTermsAndConditions:
                    return Strings.registerAcceptTermsMessage;
                case ValidationErrorCode.NotEqual:
                    return Strings.errorNotEqual;
                case ValidationErrorCode.StartAfterStop:
                    return Strings.errorStartAfterStop;
                case ValidationErrorCode.NoLineSelected:
                    return Strings.errorNoLineSelected;
                // Reuses the same unknown-phone-number string that Error shows for its
                // UnknownPhoneNumber code.
                case ValidationErrorCode.InvalidPhoneNumber:
                    return Strings.errorUnknownPhoneNumber;
                case ValidationErrorCode.CheckboxNotChecked:
                    return Strings.errorCheckboxNotChecked;
                default:
                    return Strings.errorUnknown;
            }
        }

        /// <summary>
        /// Block-bodied and expression-bodied getters below behave the same: every read builds a
        /// new ValidationError, so compare errors by Code, not by reference.
        /// </summary>
        public static ValidationError RequiredField
        {
            get
            {
                return new ValidationError(ValidationErrorCode.RequiredField);
            }
        }

        public static ValidationError NotANumber
        {
            get
            {
                return new ValidationError(ValidationErrorCode.NotANumber);
            }
        }

        public static ValidationError NotAnEmail
        {
            get
            {
                return new ValidationError(ValidationErrorCode.NotAnEmail);
            }
        }

        public static ValidationError AcceptTermsAndConditions
        {
            get
            {
                return new ValidationError(ValidationErrorCode.AcceptTermsAndConditions);
            }
        }

        public static ValidationError NotEqual => new ValidationError(ValidationErrorCode.NotEqual);

        public static ValidationError StartAfterStop => new ValidationError(ValidationErrorCode.StartAfterStop);

        public static ValidationError NoLineSelected => new ValidationError(ValidationErrorCode.NoLineSelected);

        public static ValidationError InvalidPhoneNumber => new ValidationError(ValidationErrorCode.InvalidPhoneNumber);

        public static ValidationError CheckboxNotChecked => new ValidationError(ValidationErrorCode.CheckboxNotChecked);
    }
}
