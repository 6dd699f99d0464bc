/*
 * Copies a fare definition into a new instance field by field.
 */
namespace PELVARA.Bob.DTO.ProductDefinitions
{
    public static class FareDefinitionExtensions
    {
        /// <summary>
        /// Value fields are copied, but Zones is assigned by reference, so the clone and the source
        /// share one zone list and adding a zone to either changes both.
        /// </summary>
        public static FareDefinition Clone(this FareDefinition fd)
        {
            return new FareDefinition()
            {
                Operator = fd.Operator,
                Fare100 = fd.Fare100,
                ValidMinutes =fd.ValidMinutes,
                Zones = fd.Zones, 
                PaymethodCategory = fd.PaymethodCategory,
                ProductCategory = fd.ProductCategory,
                TravellerCategory = fd.TravellerCategory,
                DiscountCategory = fd.DiscountCategory,
                FareGroupId = fd.FareGroupId,
                BobProductTemplateId = fd.BobProductTemplateId,
                IssuerSignatureDurationMinutes = fd.IssuerSignatureDurationMinutes
            };

        }
    }
}
