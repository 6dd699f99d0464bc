/*
 * Parameterless exception with no message, derived directly from Exception.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    public class MultipleBearerTokenError : Exception
    {
        public MultipleBearerTokenError() : base()
        {
        }
    }
}
