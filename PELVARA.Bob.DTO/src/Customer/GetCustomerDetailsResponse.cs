/*
 * Wraps one CustomerDetails under the key customerDetails; it is null when the key is absent.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class GetCustomerDetailsResponse
    {
        [DataMember(Name = "customerDetails")]
        [JsonPropertyName("customerDetails")]
        public CustomerDetails CustomerDetails { get; set; }
    }
}
