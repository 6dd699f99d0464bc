/*
 * Carries the customer for a receipt as a User.User under the key customer; it is null when the
 * key is absent.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.User;

namespace PELVARA.Bob.DTO.Customer
{
    [DataContract]
    public class GetCustomerForReceiptResponse
    {
        [DataMember(Name = "customer")]
        [JsonPropertyName("customer")]
        public User.User Customer { get; set; }
    }
}
