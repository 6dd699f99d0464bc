/*
 * Request naming the customer user whose transaction data is to be sent; CustomerUserId also
 * satisfies IWithCustomerUserId.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.ActivityLogging;
using PELVARA.Bob.DTO.ModelValidation;

namespace PELVARA.Bob.DTO.Export
{
    [DataContract]
    public class SendTransactionDataRequest : IWithCustomerUserId
    {
        [IdentifierFormat]
        [Identifier]
        [DataMember(Name = "customerUserId")]
        [JsonPropertyName("customerUserId")]
        public int CustomerUserId { get; set; }
    }
}
