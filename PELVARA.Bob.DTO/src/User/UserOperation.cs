/*
 * User operations; UpdateProfile aliases Update, so both are 2 and compare equal.
 */
namespace PELVARA.Bob.DTO.User
{
    public enum UserOperation
    {
        RequestCode = 0,
        Verify = 1,
        Update = 2,
        UpdateProfile = Update
    }
}
