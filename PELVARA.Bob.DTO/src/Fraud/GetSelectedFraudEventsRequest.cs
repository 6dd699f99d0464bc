/*
 * Requests specific fraud events by a list of integer action ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetSelectedFraudEventsRequest
    {
        [DataMember (Name = "actionIds")]
        public IList<int> ActionIds { get; set; }
    }
}
