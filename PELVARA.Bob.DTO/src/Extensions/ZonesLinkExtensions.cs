/*
 * Works out which product-category and zone-set combinations are missing from a list of zone
 * links. MissingLinks builds a fixed set of 21 candidate links and returns each candidate that no
 * entry in the input matches. A match needs the same ProductCategory and the same set of zones, in
 * any order. Nothing is shared between calls: each call builds new candidates and a new result
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.Bob.DTO.Product;
using PELVARA.Bob.DTO.ProductDefinitions;

namespace PELVARA.Bob.DTO.Extensions
{
	public static class ZonesLinkExtensions
	{
		/// <summary>
		/// Returns the candidates in the order they are added below. An empty input matches
		/// nothing, so all 21 candidates come back. A null input makes the LINQ All call throw
		/// ArgumentNullException.
		/// </summary>
		public static IList<ZonesLink> MissingLinks(this IList<ZonesLink> linkLists)
		{
			// Each call creates new ZonesLink objects, so callers may change the returned links
			// without affecting later calls.
			var possibleLinks = new List<ZonesLink>();

			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL1 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL2 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL3 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL4 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL5 } });

			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.TwentyFourH, Zones = new HashSet<Zone> { Zone.UL1 } });

			// Multi-zone candidates are compared as sets, so an input link with zones {UL2, UL1}
			// matches this {UL1, UL2} candidate.
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL1, Zone.UL2 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL2, Zone.UL5 } });
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.UL2, Zone.UL3 } });
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.Single,
				Zones = new HashSet<Zone> { Zone.UL2, Zone.UL3, Zone.UL5 }
			});
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.Single,
				Zones = new HashSet<Zone> { Zone.UL1, Zone.UL2, Zone.UL5 }
			});
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.Single,
				Zones = new HashSet<Zone> { Zone.UL1, Zone.UL2, Zone.UL3 }
			});
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.Single,
				Zones = new HashSet<Zone> { Zone.UL1, Zone.UL2, Zone.UL3, Zone.UL4, Zone.UL5 }
			});
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.TwentyFourH,
				Zones = new HashSet<Zone> { Zone.UL1, Zone.UL2, Zone.UL3, Zone.UL4, Zone.UL5 }
			});
			// Category matters as well as zones: an input of Single {SL} leaves the TwentyFourH
			// {SL} candidate below still reported as missing.
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.SL } });
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.TwentyFourH,
				Zones = new HashSet<Zone> { Zone.SL }
			});

			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.ARN } });

			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.XT1 } });
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.TwentyFourH,
				Zones = new HashSet<Zone> { Zone.XT1 }
			});
			possibleLinks.Add(new ZonesLink { ProductCategory = ProductCategory.Single, Zones = new HashSet<Zone> { Zone.XT6 } });
			possibleLinks.Add(new ZonesLink
			{
				ProductCategory = ProductCategory.TwentyFourH,
				Zones = new HashSet<Zone> { Zone.XT6 }
			});

			var missingLinks = new List<ZonesLink>();
			foreach (var link in possibleLinks)
			{
				// A candidate is missing only when every input link differs in category or in zone
				// set. Because of short-circuiting, an input entry's Zones is read only when its
				// category equals the candidate's. A null Zones there would throw. Example: an
				// input holding only Single {UL1} filters out the Single {UL1} candidate and keeps
				// TwentyFourH {UL1}.
				if (linkLists.All(linkList => linkList.ProductCategory != link.ProductCategory || !linkList.Zones.SetEquals(link.Zones)))
				{
					missingLinks.Add(link);
				}
			}

			return missingLinks;
		}
	}
}
