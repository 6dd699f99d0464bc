/*
 * Validation attribute requiring an int amount within the inclusive money bounds from
 * ValidationSettings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class MoneyRangeAttribute : ValidationAttribute
    {
        private const int _minimumValue = ValidationSettings.MinMoneyValue;
        private const int _maximumValue = ValidationSettings.MaxMoneyValue;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // There is no null check here, unlike the other attributes: null or any non-int value
            // fails, and an unset int property is checked as 0.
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
