/*
 * Request shape for product offers: a category id plus lists of addon values and travellers.
 */
using System.Collections.Generic;

namespace PELVARA.Bob.DTO.BellaProduct
{
    public interface IProductOffersRequest
    {
        IList<AddonValue> Addons { get; set; }
        int ProductCategoryId { get; set; }
        IList<Travellers> Travellers { get; set; }
    }

}
