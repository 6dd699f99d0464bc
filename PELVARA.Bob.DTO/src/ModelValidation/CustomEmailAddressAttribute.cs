/*
 * Loose e-mail check. Null and empty strings pass and non-strings fail. Any other string passes
 * only when it holds exactly one '@' that is neither its first nor its last character.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property,
        AllowMultiple = false)]
    public class CustomEmailAddressAttribute : ValidationAttribute
    {
        private static readonly string ERROR_MESSAGE = "The Email field is not a valid e-mail address.";

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
            {
                return ValidationResult.Success;
            }

            if (!(value is String emailAddress))
            {
                return new ValidationResult(ERROR_MESSAGE);
            }

            if (emailAddress == string.Empty) {
                return ValidationResult.Success;
            }

            /*Make Sure the only @ in string is NOT FIRST and NOT LAST,*/
            var index = emailAddress.IndexOf('@');
            // IndexOf gives -1 when there is no '@', which fails the first test. a@b passes with
            // index 1, while @b, a@ and a@@b fail. Nothing else, such as a dot, is checked.
            if(index > 0 && index != emailAddress.Length -1 
                && index == emailAddress.LastIndexOf('@')) {
                return ValidationResult.Success;
            }

            return new ValidationResult(ERROR_MESSAGE);
        }

    }
}
