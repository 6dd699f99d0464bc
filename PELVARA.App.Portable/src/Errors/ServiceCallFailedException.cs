/*
 * Exception whose message is the localized service-call-failed format filled with the URL,
 * optionally wrapping the underlying exception as its inner exception.
 */
using System;

namespace PELVARA.App.Portable.Errors
{
    public class ServiceCallFailedException : Exception
    {
        public ServiceCallFailedException(string url):base(string.Format(Strings.errorServiceCallFailedFor, url))
        {
        }

        public ServiceCallFailedException(string url, Exception innerException) :
            base(string.Format(Strings.errorServiceCallFailedFor, url), innerException)
        {
        }
    }
}
