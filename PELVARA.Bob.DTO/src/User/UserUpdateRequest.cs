/*
 * Holds the two user settings a client sends for update: the e-mail address and the auto-receipt
 * flag.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.User
{
    [DataContract]
    public class UserUpdateRequest
    {
        [CustomEmailAddress]
        [DataMember(Name = "email")]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        /// <summary>
        /// A plain bool, so an omitted autoReceipt deserializes as false, which cannot be told
        /// apart from an explicit false.
        /// </summary>
        [DataMember(Name = "autoReceipt")]
        [JsonPropertyName("autoReceipt")]
        public bool AutoReceipt { get; set; }
    }
}
