/*
 * Builds product-related requests to the API and maps the replies into the app's own entity types.
 * GetProductOffersAsync turns the caller's selections into a ProductOffersRequestV2 and wraps it
 * for a user through the inherited CreateBellaRequestForUserAsync. It then casts the reply to the
 * app's entity. The category, predefined-product and zone-presentation calls post their request
 * objects directly, with no user wrapping or signing. The using aliases at the top make
 * ProductCategory, Paymethod, Addon, ProductOffersResponse and BuyableProductCategory mean the
 * app's types, so DTO types with the same names are written out in full.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations.UrlBuilders;
using PELVARA.App.Portable.Utilities;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.Zones;
using ProductCategory = PELVARA.App.Portable.Business.Entities.ProductCategory;
using Paymethod = PELVARA.App.Portable.Business.Enums.Paymethod;
using Addon = PELVARA.App.Portable.Business.Entities.Addon;
using ProductOffersResponse = PELVARA.App.Portable.Business.Entities.ProductOffersResponse;
using BuyableProductCategory = PELVARA.App.Portable.Business.Entities.BuyableProductCategory;

namespace PELVARA.App.Portable.Operations
{
    public class ProductOperations : BaseOperations
    {
        public static async Task<ProductOffersResponse> GetProductOffersAsync(
            Paymethod SelectedPaymentMethod,
            List<TravellerItemModel> selectedTravellerCategories,
            ProductCategory _productCategory,
            IEnumerable<int> zoneIDs,
            List<Addon> selectedAddons,
            BellaUser user
            )
        {
            // The Paymethod cast is a numeric enum conversion, so the app enum and the DTO enum
            // must share underlying values: a member worth 2 in one becomes whatever is worth 2 in
            // the other. Each traveller entry becomes one category id plus its count, and each
            // addon becomes an id/value pair. A null travellers, zones or addons list makes the
            // LINQ calls throw, while empty lists give empty request lists.
            ProductOffersRequestV2 request = new ProductOffersRequestV2()
            {
                Paymethod = (PELVARA.Bob.DTO.BellaProduct.Paymethod)SelectedPaymentMethod,
                ProductCategoryId = _productCategory.Id,
                Travellers = selectedTravellerCategories.Select(t => new PELVARA.Bob.DTO.BellaProduct.Travellers()
                {
                    TravellerCategoryId = t.TravellerCategory.Id,
                    Count = t.NumberOfTravellers,
                }).ToList(),
                ZoneIds = zoneIDs.ToList(),
                Addons = selectedAddons.Select(x => new PELVARA.Bob.DTO.BellaProduct.AddonValue()
                {
                    AddonId = x.Id,
                    Value = x.Value,
                }).ToList()
            };

            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/product" }.ToString();
            var apiRequest = await CreateBellaRequestForUserAsync(user, request);
            var operationResponse =
                await Utilities.Rest.PostAsync<PELVARA.Bob.DTO.BellaProduct.ProductOffersResponse>(uri, apiRequest).ConfigureAwait(false);

            return (ProductOffersResponse)operationResponse;
        }

        public static async Task<List<BuyableProductCategory>> GetBuyableProductCategoriesAsync(IList<int> trafficTypeIds, IList<int> zoneIds)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/product/productcategories" }.ToString();
            var request = new BuyableProductCategoriesRequest
            { TrafficTypeIds = trafficTypeIds, ZoneIds = zoneIds };
            var r = await Utilities.Rest.PostAsync<List<PELVARA.Bob.DTO.BellaProduct.BuyableProductCategory>>(uri, request).ConfigureAwait(false);
            // Each DTO category is turned into the app entity by an explicit cast; a null response
            // would make Select throw ArgumentNullException.
            return r.Select(x => (PELVARA.App.Portable.Business.Entities.BuyableProductCategory)x).ToList();
        }

        public static async Task<PredefinedProductResponse> GetPredefinedProductOffersAsync(IList<PredefinedType> types)
        {
            string uri = new UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v1/product/predefined" }.ToString();
            var request = new PredefinedProductRequest { Types = types };
            var r = await Utilities.Rest.PostAsync<PredefinedProductResponse>(uri, request).ConfigureAwait(false);
            return r;
        }

        internal static async Task<IList<ZonePresentationV2>> GetZonePresentationsAsync(IList<int> zoneIds)
        {
            string serviceUri = new
                UrlBuilder(Constants.Instance.ApiUrlBase) { Path = "api/v2/product/zonepresentations" }.ToString();
            var request = new ZoneInformationRequest() { ZoneIds = zoneIds };
            var result = await Rest.PostAsync<IList<ZonePresentationV2>>(serviceUri, request);
            return result;
        }
    }
}
