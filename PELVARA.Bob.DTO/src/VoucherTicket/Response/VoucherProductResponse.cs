/*
 * Groups voucher products with id-to-name lookups for zones and addons; with no naming attributes,
 * it serializes under its C# property names.
 */
using System.Collections.Generic;

namespace PELVARA.Bob.DTO.VoucherTicket.Response
{
    public class VoucherProductResponse
    {
        public IList<VoucherProduct> Products { get; set; }
        public Dictionary<int, string> AllZones { get; set; }
        public Dictionary<int, string> AllAddons { get; set; }
    }
}
