/*
 * Wraps a voucher ticket issue request together with the numeric id of the user it is issued for.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using PELVARA.Bob.DTO.Bearer;
using PELVARA.Bob.DTO.ModelValidation;

// ReSharper disable RedundantCommaInArrayInitializer
// ReSharper disable once CheckNamespace
namespace PELVARA.Bob.DTO.Ticket
{
    [DataContract]
    public class IssueVoucherTicketForUserRequest
    {
        /// <summary>
        /// The JSON and data-member key is the plural "issueVoucherTicketsRequest", not the
        /// property name, so clients must send that key. A payload without it leaves this property
        /// null.
        /// </summary>
        [DataMember(Name = "issueVoucherTicketsRequest")]
        [JsonPropertyName("issueVoucherTicketsRequest")]
        public IssueVoucherTicketRequest? IssueVoucherTicketRequest { get; set; }

        [Identifier]
        [DataMember(Name = "userId")]
        [JsonPropertyName("userId")]
        public int UserId { get; set; }
    }
}
