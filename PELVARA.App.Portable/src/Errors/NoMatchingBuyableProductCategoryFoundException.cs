/*
 * Exception whose only content is the message text supplied by the thrower.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    public class NoMatchingBuyableProductCategoryFoundException : Exception
    {
        public NoMatchingBuyableProductCategoryFoundException(string message) : base(message)
        {
        }
    }
}
