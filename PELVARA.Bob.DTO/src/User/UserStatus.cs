/*
 * User states numbered 0 to 5, each explicit, with Unknown at 0 as the default.
 */
namespace PELVARA.Bob.DTO.User
{
    public enum UserStatus
    {
        Unknown = 0,
        WaitForVerification = 1,
        Verified = 2,
        RequestVerification = 3,
        Deactivated = 4,
        /// <summary>
        /// User is blacklisted.
        /// </summary>
        Blacklisted = 5
    }
}
