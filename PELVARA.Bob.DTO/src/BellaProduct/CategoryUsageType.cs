/*
 * Category usage kinds numbered 1 and 2, leaving 0 unnamed.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum CategoryUsageType
    {
        App = 1,
        ExternalWeb = 2
    }
}
