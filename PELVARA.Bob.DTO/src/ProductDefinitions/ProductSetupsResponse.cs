/*
 * Response type with no members, so it serializes as empty.
 */
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Product;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    #region Responses

    [DataContract]
    public class ProductSetupsResponse
    {
    }

    #endregion
}
