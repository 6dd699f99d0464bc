/*
 * Validation attribute requiring a collection's element count to lie within inclusive bounds,
 * given explicitly or taken from the ValidationSettings defaults. Null passes, and a value that is
 * not IEnumerable fails.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace PELVARA.Bob.DTO.ModelValidation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class CollectionLengthAttribute : ValidationAttribute
    {
        private readonly int _minLength;
        private readonly int _maxLength;

        public CollectionLengthAttribute(int minLength, int maxLength)
        {
            _minLength = minLength;
            _maxLength = maxLength;
        }

        public CollectionLengthAttribute() {
            _minLength = ValidationSettings.MinCollectionLengthDefault;
            _maxLength = ValidationSettings.MaxCollectionLengthDefault;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is null)
            {
                return ValidationResult.Success;
            }
            if (value is IEnumerable _value)
            {
                // OfType<object> skips null elements, so they are not counted: with bounds 1 and
                // 2, a list holding 1, null and 3 counts 2 and passes. A string is IEnumerable, so
                // its characters are counted.
                int _length = _value.OfType<object>().Count();
                if (_length >= _minLength && _length <= _maxLength)
                {
                    return ValidationResult.Success;
                }
            }
            return new ValidationResult($"{validationContext.DisplayName} length must be between {_minLength} and {_maxLength}.");
        }
    }
}
