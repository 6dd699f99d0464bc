/*
 * Names form-validation failures; Custom is value 0, so default(ValidationErrorCode) is Custom.
 */
namespace PELVARA.App.Portable.Errors;

public enum ValidationErrorCode
{
    Custom,
    RequiredField,
    NotANumber,
    NotAnEmail,
    AcceptTermsAndConditions,
    NotEqual,
    StartAfterStop,
    NoLineSelected,
    InvalidPhoneNumber,
    CheckboxNotChecked
}
