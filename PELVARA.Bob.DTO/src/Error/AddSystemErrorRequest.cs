/*
 * Request wrapping one SystemError to add; GetSignObjects exposes just that error object through
 * ISignable.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class AddSystemErrorRequest : ISignable
    {
        [DataMember(Name = "error")]
        [JsonPropertyName("error")]
        public SystemError Error { get; set; }

        public object[] GetSignObjects()
        {
            return new object[] { Error };
        }
    }
}
