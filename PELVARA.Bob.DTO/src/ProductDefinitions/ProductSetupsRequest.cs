/*
 * Requests product setups by a list of ids, with a flag asking for their fare definitions as well.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    #region Requests

    [DataContract]
    public class ProductSetupsRequest
    {
        [DataMember(Name = "ids")]
        public IList<int> Ids { get; set; }

        [DataMember(Name = "includeFareDefinitions")]
        public bool IncludeFareDefinitions { get; set; }
    }

    #endregion
}
