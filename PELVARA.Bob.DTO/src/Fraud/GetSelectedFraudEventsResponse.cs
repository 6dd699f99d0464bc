/*
 * Returns fraud events typed as IEnumerable, so readers should not count on indexing or a Count
 * property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetSelectedFraudEventsResponse
    {
        [DataMember (Name = "events")]
        public IEnumerable<FraudEvent> Events { get; set; }
    }
}
