/*
 * Gives the FromDate to ToDate range for which Swish job information is requested.
 */
using System;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.Swish
{
    [DataContract]
    public class SwishJobInfoRequest
    {
        [DataMember(Name = "fromDate")]
        public DateTime FromDate { get; set; }

        [DataMember(Name = "toDate")]
        public DateTime ToDate { get; set; }
    }
}
