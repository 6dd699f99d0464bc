/*
 * Request that adds detail rows to an existing system error picked by SystemErrorId, exposing its
 * content through ISignable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Error
{
    [DataContract]
    public class AddSystemErrorDetailsRequest : ISignable
    {
        [DataMember(Name = "systemErrorId")]
        [JsonPropertyName("systemErrorId")]
        public long SystemErrorId { get; set; }

        [DataMember(Name = "errorDetails")]
        [JsonPropertyName("errorDetails")]
        public List<SystemErrorDetail> ErrorDetails { get; set; }

        /// <summary>
        /// Returns the details list first and the id second; the array holds the list reference
        /// itself and the boxed id.
        /// </summary>
        public object[] GetSignObjects()
        {
            return new object[] { ErrorDetails, SystemErrorId };
        }
    }
}
