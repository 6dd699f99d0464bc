/*
 * Request and response pair for approving a product setup by its id; the response declares no
 * members, so it carries no data.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    #region Requests

    [DataContract]
    public class ApproveProductSetupRequest
    {
        [DataMember(Name = "setupId")]
        public int SetupId { get; set; }
    }

    #endregion

    #region Responses

    [DataContract]
    public class ApproveProductSetupResponse
    {

    }

    #endregion
}
