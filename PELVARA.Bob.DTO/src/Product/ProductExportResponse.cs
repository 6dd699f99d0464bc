/*
 * Pairs a fare setup id with its list of product descriptions.
 */
using System.Collections.Generic;

namespace PELVARA.Bob.DTO.Product
{
    public class ProductExportResponse
    {
        public int FareSetupId { get; set; }
        public List<ProductDescription> Products { get; set; }
    }
}
