/*
 * Start modes numbered 1 to 5, four time units then FirstUse.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum ActivationStartMode
    {
        Day = 1,
        Hour = 2,
        Minute = 3,
        Second = 4,
        FirstUse = 5,
    }
}
