/*
 * Paging parameters Take and Page for fraud event lists, also the base of the filtered request.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Fraud
{
    [DataContract]
    public class GetFraudEventsRequest
    {
        [DataMember(Name="take")]
        public int Take { get; set; }

        [DataMember(Name="page")]
        public int Page { get; set; }
    }
}
