/*
 * Asks for a single fraud event by its integer action id.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetFraudEventRequest
    {
        [DataMember(Name="actionId")]
        public int ActionId { get; set; }

    }
}
