/*
 * Obsolete checksum request that adds a list of disturbed-line strings, keyed disturbedLines, to
 * the members inherited from AbstractChecksumRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO;

namespace PELVARA.Api.DTO.Notification {
    [Obsolete("This has bee deprecated")]
    [DataContract]
    public class NotifyDisturbancesRequestV3 : AbstractChecksumRequest {
        [DataMember(Name = "disturbedLines")]
        public IList<string> DisturbedLines { get; set; }
    }
}
