/*
 * Turns the product service's ProductCategory into the app's own category. Along the way it reads
 * two traveller limits through GetValue, keyed by name, with app-wide constants handed in.
 */
using System.Collections.Generic;
using PELVARA.Api.DTO.Journey;
using PELVARA.Bob.DTO.BellaProduct;

namespace PELVARA.App.Portable.Business.Entities
{
    public class ProductCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int IconId { get; set; }
        public int TravellerLimit { get; set; }
        public int MaxNumberOfTravellersPerCategory { get; set; }
        public string Description { get; set; }
        public IList<CategoryUsageType> UsageTypes { get; set; }

        /// <summary>
        /// A null source throws here, since its members are read without a check. GetValue is
        /// called once per limit, with the key string first and the constant second.
        /// </summary>
        public static explicit operator ProductCategory(PELVARA.Bob.DTO.BellaProduct.ProductCategory productCategory)
        {
            return new ProductCategory
            {
                Id = productCategory.Id,
                Name = productCategory.Name,
                IconId = productCategory.IconId,
                TravellerLimit = productCategory.GetValue("TravellerLimit", Constants.Instance.PurchaseUpperLimit),
                MaxNumberOfTravellersPerCategory = productCategory.GetValue("MaxNumberOfTravellersPerCategory", Constants.Instance.IndividualMaxNumberOfTravellers),
                Description = productCategory.Description,
                UsageTypes = productCategory.UsageTypes
            };
        }
    }
}
