/*
 * Exception with no message of its own, recognised only by type.
 */
namespace PELVARA.App.Portable.Errors
{
    using System;

    public class PopCalledButNoNavigationStackException : Exception
    {
        public PopCalledButNoNavigationStackException() : base()
        {
        }
    }
}
