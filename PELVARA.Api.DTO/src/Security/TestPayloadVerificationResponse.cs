/*
 * Returns the boolean outcome of a payload verification test, set through the only constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Api.DTO.Security
{
    [DataContract]
    public class TestPayloadVerificationResponse
    {
        public TestPayloadVerificationResponse(bool result)
        {
            Result = result;
        }

        /// <summary>
        /// A bool always holds true or false, so Required never fails here.
        /// </summary>
        [Required]
        [DataMember(Name = "result")]
        [JsonPropertyName("result")]
        public bool Result { get; set; }
    }
}
