/*
 * Carries one FraudEvent back, serialized under the name "event".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetFraudEventResponse
    {
        [DataMember (Name = "event")]
        public FraudEvent Event { get; set; }
    }
}
