/*
 * Validation attribute requiring identifiers to fall within the inclusive minimum and maximum from
 * ValidationSettings. It checks a single int or every element of an IEnumerable<int>. Null passes,
 * and any other type fails with a message naming the member and the bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class IdentifierFormatAttribute : ValidationAttribute
    {
        private const int _minValue = ValidationSettings.MinIdentifierValue;
        private const int _maxValue = ValidationSettings.MaxIdentifierValue;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
            {
                return ValidationResult.Success;
            }
            // An out-of-range int is not an IEnumerable<int>, so it falls through to the error.
            if (value is int _integerValue)
            {
                if (_integerValue >= _minValue && _integerValue <= _maxValue)
                {
                    return ValidationResult.Success;
                }
            }

            IEnumerable<int> _collectionValue = value as IEnumerable<int>;
            if (_collectionValue != null)
            {
                // All returns true for an empty sequence, so an empty id list passes.
                bool _validRange = _collectionValue.All(i => i >= _minValue && i <= _maxValue);
                if (_validRange)
                {
                    return ValidationResult.Success;
                }
            }
            return new ValidationResult($"The {validationContext.DisplayName} must be between {_minValue} and {_maxValue}.");
        }
    }
}
