/*
 * Validation attribute that checks bearer token length against inclusive bounds from
 * ValidationSettings. Null passes, as does a single string within the bounds or a string
 * collection whose non-empty entries all fall within them. Anything else gets an error naming the
 * member and both bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class BearerTokenFormatAttribute : ValidationAttribute
    {
        private const int _minLength = ValidationSettings.MinBearerTokenLength;
        private const int _maxLength = ValidationSettings.MaxBearerTokenLength;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
            {
                return ValidationResult.Success;
            }
            string _value = value as string;
            if (_value != null)
            {
                int _length = _value.Length;
                if (_length >= _minLength && _length <= _maxLength)
                {
                    return ValidationResult.Success;
                }
            }
            // A string is not an IEnumerable<string>, so a single out-of-range token skips this
            // branch and fails.
            IEnumerable<string> _collectionValue = value as IEnumerable<string>;
            if (_collectionValue != null)
            {
                // Null and empty entries are dropped first, so an empty list, or one holding only
                // empty strings, passes.
                _collectionValue = _collectionValue.Where(token => !String.IsNullOrEmpty(token));
                bool _validRange = _collectionValue.All(token => token.Length >= _minLength && token.Length <= _maxLength);
                if (_validRange)
                {
                    return ValidationResult.Success;
                }
            }
            return new ValidationResult($"{validationContext.DisplayName} must be between {_minLength} and {_maxLength} characters.");
        }
    }
}
