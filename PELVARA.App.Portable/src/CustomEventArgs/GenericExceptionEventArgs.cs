/*
 * Event payload that hands an exception to event handlers; the exception can be replaced after
 * construction.
 */
using System;
using System.Net.Http;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class GenericExceptionEventArgs: EventArgs
    {
        public GenericExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; set; }
    }
}
