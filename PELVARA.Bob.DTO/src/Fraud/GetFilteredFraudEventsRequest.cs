/*
 * Extends the Take/Page paging request with a GetFraudEventFilter, serialized as "filter".
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetFilteredFraudEventsRequest : GetFraudEventsRequest
    {
        [DataMember (Name = "filter")]
        public GetFraudEventFilter Filter { get; set; }
    }
}
