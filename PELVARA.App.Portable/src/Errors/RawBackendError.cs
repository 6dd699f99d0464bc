/*
 * Deserialization target for a backend error body that maps the serialized fields errorCode and
 * message; Message starts empty rather than null.
 */
using System.Runtime.Serialization;

namespace PELVARA.App.Portable.Errors
{
    [DataContract]
    internal class RawBackendError : PELVARA.Api.DTO.Error.IBackendErrorBody
    {
        internal RawBackendError()
        {
            Message = string.Empty;
        }

        [DataMember(Name = "errorCode")]
        public int ErrorCode { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
