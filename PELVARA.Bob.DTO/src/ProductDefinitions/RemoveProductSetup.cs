/*
 * Request and response for removing a product setup; neither type declares members, so both
 * serialize empty.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    #region Requests

    [DataContract]
    public class RemoveProductSetupRequest
    {

    }

    #endregion

    #region Responses

    [DataContract]
    public class RemoveProductSetupResponse
    {

    }

    #endregion
}
