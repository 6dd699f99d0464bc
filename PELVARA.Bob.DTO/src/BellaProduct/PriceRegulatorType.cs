/*
 * Price regulator kinds numbered 1 and 2, leaving the default 0 unnamed.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum PriceRegulatorType
    {
        Paymethod = 1,
        ZoneCombination = 2
    }

}
