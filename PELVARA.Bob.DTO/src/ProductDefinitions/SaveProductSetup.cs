/*
 * Request and response for saving a product setup, both declared with no data members.
 */
using System.Runtime.Serialization;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
#region Requests

    [DataContract]
    public class SaveProductSetupRequest
    {

    }

    #endregion

    #region Responses

        [DataContract]
    public class SaveProductSetupResponse
    {

    }

    #endregion
}
