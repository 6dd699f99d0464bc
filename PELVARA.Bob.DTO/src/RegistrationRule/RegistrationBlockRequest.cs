/*
 * Request body carrying a single phone number, named for System.Text.Json only.
 */
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.RegistrationRule
{
    public class RegistrationBlockRequest
    {
        [JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }
    }
}
