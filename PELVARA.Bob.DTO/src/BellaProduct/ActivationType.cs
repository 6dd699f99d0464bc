/*
 * Activation choices numbered from 1, so the default 0 matches no member.
 */
namespace PELVARA.Bob.DTO.BellaProduct
{
    public enum ActivationType
    {
        Now = 1,
        Later = 2,
        Scheduled = 3
    }
}
