/*
 * Maps a buyable product category DTO from the BellaProduct namespace into the app's own entity.
 * The entity bundles a product category with the traveller categories, pay methods, activation
 * types and add-ons it can be bought with, plus an optional latest activation time.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace PELVARA.App.Portable.Business.Entities;

public class BuyableProductCategory
{
    public ProductCategory ProductCategory { get; set; }
    public System.Collections.Generic.IList<TravellerCategory> TravellerCategories { get; set; }
    public System.Collections.Generic.IList<PELVARA.App.Portable.Business.Enums.Paymethod> Paymethods { get; set; }
    public System.Collections.Generic.IList<PELVARA.App.Portable.Business.Enums.ActivationType> ActivationTypes { get; set; }
    public System.Collections.Generic.IList<Addon> Addons { get; set; }
    public DateTime? LatestActivation { get; set; }

    /// <summary>
    /// Each list is rebuilt element by element through its element type's explicit conversion, so
    /// the result holds new List instances rather than the DTO's lists. A null DTO gives null.
    /// </summary>
    public static explicit operator BuyableProductCategory(PELVARA.Bob.DTO.BellaProduct.BuyableProductCategory json)
    {
        if (json == null) return null;
        var c = new BuyableProductCategory
        {
            ProductCategory = (ProductCategory)json.ProductCategory,
            TravellerCategories = json.TravellerCategories.Select(x => (TravellerCategory)x).ToList(),
            Paymethods = json.Paymethods.Select(x => (PELVARA.App.Portable.Business.Enums.Paymethod)x).ToList(),
            ActivationTypes = json.ActivationTypes.Select(x => (PELVARA.App.Portable.Business.Enums.ActivationType)x).ToList(),
            Addons = json.Addons.Select(x => (Addon)x).ToList(),
            LatestActivation = json.LatestActivation
        };
        return c;
    }
}
