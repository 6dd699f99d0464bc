/*
 * Addon action kinds, starting at 1, so the default 0 matches no member.
 */
namespace PELVARA.Bob.DTO.AddonActions
{
    public enum ActionType
    {
        AddSearchContext = 1
    }
}
