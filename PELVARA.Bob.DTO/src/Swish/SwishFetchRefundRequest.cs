/*
 * Looks up a Swish refund by its string SwishId.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishFetchRefundRequest
    {
        [DataMember(Name = "swishId")]
        public string SwishId { get; set; }
    }
}
