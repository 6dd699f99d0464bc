/*
 * Looks up a Swish payment by its string SwishId.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishFetchPaymentRequest
    {
        [DataMember(Name = "swishId")]
        public string SwishId { get; set; }
    }
}
