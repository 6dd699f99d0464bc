using System.Runtime.Serialization;

namespace PELVARA.Api.DTO.Error
{
    /// <summary>
    /// The errorCode and message fields of an error body, as a client has read them.
    /// </summary>
    public interface IBackendErrorBody
    {
        int ErrorCode { get; }

        string Message { get; }
    }

    /// <summary>
    /// An error the backend answered with: its code and message.
    /// </summary>
    [DataContract]
    public class BackendError
    {
        public BackendError()
        {
            Message = string.Empty;
        }

        public BackendError(IBackendErrorBody body)
        {
            ErrorCode = (BackendErrorCode)body.ErrorCode;
            Message = body.Message;
        }

        [DataMember(Name = "errorCode")]
        public BackendErrorCode ErrorCode { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        public bool HasShownError { get; set; }
    }
}
