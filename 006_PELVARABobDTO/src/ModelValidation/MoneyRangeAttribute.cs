using System;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    /// <summary>
    /// Range rule for integer amounts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class MoneyRangeAttribute : ValidationAttribute
    {
        private const int _minimumValue = 0;
        /// <summary>
        /// Inclusive upper limit of 1999900.
        /// </summary>
        private const int _maximumValue = 1999900;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Unlike the other attributes, null and non-int values fail rather than pass.
            if (value is int _value)
            {
                if (_value >= _minimumValue && _value <= _maximumValue)
                {
                    return ValidationResult.Success;
                }
            }
            return new ValidationResult($"{validationContext.DisplayName} must be between {_minimumValue} and {_maximumValue}.");
        }
    }
}
