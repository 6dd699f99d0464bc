using System;
using PELVARA.Api.DTO.Error;

namespace PELVARA.App.Portable.CustomEventArgs
{
    /// <summary>
    /// Raised when fetching voucher or hospital tickets failed, with the backend's error.
    /// </summary>
    public class SyncVoucherTicketsFailedEventArgs : EventArgs
    {
        public BackendError Error { get; }

        public bool IsHospital { get; }

        public SyncVoucherTicketsFailedEventArgs(BackendError error, bool isHospital)
        {
            Error = error;
            IsHospital = isHospital;
        }

        /// <summary>
        /// A failure without a backend error: only the message to show.
        /// </summary>
        public SyncVoucherTicketsFailedEventArgs(string message, bool isHospital)
            : this(new BackendError { Message = message }, isHospital)
        {
        }
    }
}
