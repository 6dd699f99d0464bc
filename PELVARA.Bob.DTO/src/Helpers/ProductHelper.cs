/*
 * Builds fare category identifiers of the form pc-X:dc-Y from payment and discount categories.
 * GetFareCategories expands both flag sets and pairs every payment category with every discount
 * category. GetFareCategory turns each pair into one string and throws for any category it has no
 * code for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Helpers
{
    public static class ProductHelper
    {
        public static IList<string> GetFareCategories(PaymethodFlags pfs, DiscountCategoryFlags dfs)
        {
            // Payment categories form the outer loop, so results are grouped by payment category:
            // flags yielding TravelFundApp and Onboard, with Bas, give pc-f:dc-bas then
            // pc-o:dc-bas. ToList forces evaluation, so an unmapped category throws here, and an
            // empty set on either side gives an empty list.
            return pfs.ToPaymethodCategories().SelectMany(pc => dfs.ToDiscountCategories().Select(dc => GetFareCategory(pc, dc))).ToList();
        }

        public static string GetFareCategory(PaymethodCategory pc, DiscountCategory dc)
        {
            char _pc;
            switch (pc) {
                case PaymethodCategory.TravelFundApp:
                    _pc = 'f';
                    break;
                case PaymethodCategory.PrepaidApp:
                    _pc = 'a';
                    break;
                case PaymethodCategory.Onboard:
                    _pc = 'o';
                    break;
                case PaymethodCategory.TravelFundCard:
                    _pc = 'c';
                    break;
                case PaymethodCategory.Cosmic:
                    _pc = 'h';
                    break;
                case PaymethodCategory.Voucher:
                    _pc = 'v';
                    break;
                default: throw new InvalidDataContractException("Unable to create fare cat ids, bad payment category");
            }
            string _dc;
            switch (dc) {
                case DiscountCategory.Bas:
                    _dc = "bas";
                    break;
                case DiscountCategory.SL:
                    _dc = "sl1";
                    break;
                case DiscountCategory.XT1:
                    _dc = "xt1";
                    break;
                case DiscountCategory.XT6:
                    _dc = "xt6";
                    break;
                default: throw new InvalidDataContractException("Unable to create fare cat ids, bad discount category");
            }

            // For PrepaidApp and SL this yields pc-a:dc-sl1.
            return string.Format("pc-{0}:dc-{1}", _pc, _dc);
        }
    }
}
