/*
 * Exception whose message is fixed in its constructor, so throwers pass no arguments.
 */
namespace PELVARA.App.Portable.Errors
{
    using System;

    public class NoPaymentOrNoTravellersException : Exception
    {
        public NoPaymentOrNoTravellersException() : base("No payment method or no travellers selected while getting product offers")
        {
        }
    }
}
