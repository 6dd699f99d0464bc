using System;
using PELVARA.Api.DTO.Error;

namespace PELVARA.App.Portable.Errors
{
    /// <summary>
    /// The backend answered a call with an error; Error holds its code and message.
    /// </summary>
    public class BackendErrorException : Exception
    {
        public BackendError Error { get; }

        public BackendErrorException(BackendError error) : base(error?.Message)
        {
            Error = error;
        }
    }
}
