/*
 * Validation attribute requiring a correlation id to parse as a Guid. Null passes, but a
 * non-string value fails, as does any string Guid.TryParse rejects, including an empty one.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class CorrelationIdFormatAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
            {
                return ValidationResult.Success;
            }
            string _value = value as string;
            // TryParse accepts several layouts, such as with or without hyphens or braces.
            if (_value != null && Guid.TryParse(_value, out var _gid)) {
                return ValidationResult.Success;
            }

            return new ValidationResult(validationContext.DisplayName + " is not in a correct format.");
        }
    }
}
