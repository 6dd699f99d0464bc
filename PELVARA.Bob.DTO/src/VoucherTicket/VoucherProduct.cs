/*
 * Plain product description with no serialization attributes: TravellerCategories maps integer
 * keys to names, ZonesCount may be null, and zones, addons and usage types are lists.
 */
using System.Collections.Generic;

namespace PELVARA.Bob.DTO.VoucherTicket
{
    public class VoucherProduct
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public int? ZonesCount { get; set; }
        public int ProductCategoryValue { get; set; }
        public Dictionary<int, string> TravellerCategories { get; set; }
        public List<int> ObligatoryZones { get; set; }
        public List<int> AddonIds { get; set; }
        public int OperatorValue { get; set; }
        public List<string> UsageTypes { get; set; }
    }
}
