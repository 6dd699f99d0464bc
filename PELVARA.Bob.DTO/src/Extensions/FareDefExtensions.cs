/*
 * Renders fare definitions as display text. ToZonesPrettyString turns one definition's zone set
 * into operator labels. The single-definition ToPrettyString wraps that text with one traveller
 * and optional payment and discount labels. The list overload groups many definitions by product
 * category, then by operator, then by traveller mix, and renders each operator through
 * ToZonesPrettyString. Category, traveller, payment and discount labels come from their own types'
 * ToPrettyString extensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class FareDefExtensions
    {
        /// <summary>
        /// Builds one string from every operator present in the zones, in a fixed order: PELVARA,
        /// SL, XT, then Arlanda. Each part is prefixed with the product category only when
        /// withProdCat is true.
        /// </summary>
        public static string ToZonesPrettyString(this FareDefinition fareDef, bool withProdCat = false, string language = "se-SV")
        {
            var sb = new StringBuilder();
            // The category label is always rendered with the sv-SE culture string. It stays empty
            // when withProdCat is false, so the Append calls below then add nothing for it.
            string prodCat = withProdCat ? fareDef.ProductCategory.ToPrettyString("sv-SE") : string.Empty;

            if (fareDef.Zones.Any(x=>x.Operator()==ProductDefinitions.Operator.PELVARA))
            {
                // UL
                var zones = fareDef.Zones;
                // All five PELVARA zones are shown as "Alla zoner" instead of listing them. Any
                // other PELVARA zones are shown as a "+"-joined list of local zone numbers.
                if (zones.Contains(Zone.UL1) && zones.Contains(Zone.UL2) && zones.Contains(Zone.UL3) && zones.Contains(Zone.UL4) && zones.Contains(Zone.UL5))
                {
                    string zonesStr = "Alla zoner";
                    sb.Append(prodCat);
                    // The separating space is added only when a category label precedes the text,
                    // so without one the result starts directly with "Alla zoner".
                    if (!string.IsNullOrEmpty(prodCat)) sb.Append(" ");
                    sb.Append(zonesStr);
                }
                else
                {
                    // Only PELVARA zones are joined, in the order they appear in Zones, each
                    // written as its ToLocalNumeric value.
                    string zonesStr = string.Join("+", fareDef.Zones.Where(x=>x.Operator()==ProductDefinitions.Operator.PELVARA).Select(x => x.ToLocalNumeric().ToString()));
                    // The format always puts a space before "Zon", so with an empty category label
                    // this part begins with that space.
                    sb.AppendFormat("{0} Zon {1}", prodCat, zonesStr);
                }
            }

            if (fareDef.Zones.Any(x => x.Operator() == ProductDefinitions.Operator.SL))
            {
                // SL is written as one label however many SL zones are present, and no space
                // separates it from the category label.
                sb.Append(prodCat).Append("SL");
            }

            if (fareDef.Zones.Any(x => x.Operator() == ProductDefinitions.Operator.XT))
            {
                // Each XT zone is shown by its own ToPrettyString, comma-joined in Zones order.
                var zonesStr = string.Join(",", fareDef.Zones.Where(x => x.Operator() == ProductDefinitions.Operator.XT ).Select(x=>x.ToPrettyString()));
                sb.Append(prodCat).Append(zonesStr);
            }

            if(fareDef.Zones.Any(x=>x.Operator()==ProductDefinitions.Operator.Arlanda))
            {
                sb.Append(prodCat).AppendFormat("Arlanda");
            }

            return sb.ToString();
        }

        public static string ToPrettyString(this IList<FareDefinition> fareDefs, bool showPaymethod = false, string language = "se-SV")
        {
            // Null or empty input returns an empty string before the paymethod check runs.
            if (fareDefs == null || fareDefs.Count < 1)
            {
                return string.Empty;
            }
            else
            {
                var fdPayCats = fareDefs.Select(x => x.PaymethodCategory).Distinct().ToList();
                // Only one payment label is appended at the end, so all definitions must share one
                // PaymethodCategory; two or more distinct categories throw.
                if (fdPayCats.Count != 1)
                {
                    throw new InvalidOperationException("Unable to prettify a list of faredefs with multiple paymethods");
                }

                var sb = new StringBuilder();
                // Keys an operator group by its traveller mix: each definition adds 10 raised to
                // its TravellerCategory's integer value. For example, two definitions of category
                // 1 and one of category 0 give 10 + 10 + 1 = 21, so operators selling that same
                // mix get the same key.
                Func<IGrouping<ProductDefinitions.Operator, FareDefinition>, int> travValFunc = (ig) =>
                {
                    return (int)ig.Select(x => Math.Pow(10, (int)x.TravellerCategory)).Sum();
                };

                foreach (var prodCatGroup in fareDefs.GroupBy(x => x.ProductCategory))
                {
                    sb.AppendFormat("{0} ", prodCatGroup.Key.ToPrettyString("sv-SE"));
                    // Within one product category, definitions are grouped per operator, and those
                    // operator groups are regrouped by travValFunc. Operators with the same
                    // traveller mix are then printed together as one "A + B (counts)" entry.
                    var opTravSetGroups = (from op in prodCatGroup.GroupBy(x => x.Operator)
                                           group op by travValFunc(op) into g
                                           select g);

                    var allOpFdCombStr = new List<string>();
                    foreach (var opTravGroups in opTravSetGroups)
                    {
                        var opFdCombSb = new StringBuilder();

                        // Each operator is rendered from its first definition only and without the
                        // category label, because the category was already written at the start of
                        // this product category.
                        var opFdCombList = opTravGroups
                            .OrderBy(t => t.Key)
                            .Select(opTravSetGroup => opTravSetGroup.First().ToZonesPrettyString() ?? "");
                        opFdCombSb.Append(string.Join(" + ", opFdCombList));

                        var sbTraveller = new StringBuilder();

                        // The traveller counts are read from the first operator group, which
                        // stands for every group sharing its key. For example, two definitions of
                        // one category and one of another produce two comma-separated "count
                        // label" entries.
                        foreach (var travCat in opTravGroups.First().Select(x => x.TravellerCategory).Distinct())
                        {
                            var travCatCount = opTravGroups.First().Where(x => x.TravellerCategory == travCat).Count();
                            if (sbTraveller.Length > 0)
                            {
                                sbTraveller.Append(", ");
                            }
                            sbTraveller.AppendFormat("{0} {1}", travCatCount, travCat.ToPrettyString());
                        }
                        opFdCombSb.AppendFormat(" ({0})", sbTraveller);
                        allOpFdCombStr.Add(opFdCombSb.ToString());
                    }
                    sb.Append(string.Join(" + ", allOpFdCombStr));
                }
                if (showPaymethod)
                {
                    // fdPayCats holds exactly one element here because of the check above.
                    sb.AppendFormat(", {0}", fdPayCats.First().ToPrettyString());
                }
                return sb.ToString();
            }
        }

        public static string ToPrettyString(this FareDefinition fareDef, bool showPaymethod = false, bool showDiscountCategory = false, string language = "se-SV")
        {
            StringBuilder sb = new StringBuilder();
            // A single definition represents one traveller, so the count is the fixed "1".
            sb.Append(fareDef.ToZonesPrettyString()).AppendFormat(" (1 ").Append(fareDef.TravellerCategory.ToPrettyString()).Append(")");
            if (showPaymethod)
            {
                sb.Append(", ").Append(fareDef.PaymethodCategory.ToPrettyString());
            }
            if (showDiscountCategory)
            {
                var discCat = fareDef.DiscountCategory.ToPrettyString(true);
                // The discount part is skipped when its label is null or empty.
                if (!string.IsNullOrEmpty(discCat))
                {
                    sb.Append(", ").Append(discCat);
                }
            }
            return sb.ToString();
        }
    }
}
