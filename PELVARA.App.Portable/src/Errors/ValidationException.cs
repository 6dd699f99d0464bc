/*
 * Exception that carries a ValidationError and uses its message as the exception message; passing
 * a null error throws during construction.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    public class ValidationException : Exception
    {
        public ValidationError ValidationError { get; private set; }

        public ValidationException(ValidationError error) : base(error.Message)
        {
            ValidationError = error;
        }
    }
}
