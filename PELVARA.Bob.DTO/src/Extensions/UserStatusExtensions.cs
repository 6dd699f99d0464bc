/*
 * Swedish yes/no text for whether a user status counts as active.
 */
using PELVARA.Bob.DTO.User;

namespace PELVARA.Bob.DTO.Extensions
{
    public static class UserStatusExtensions
    {
        public static string ToActiveStringSwedish(this int statusValue)
        {
            // The int is cast without a range check, so any value other than Deactivated, even an
            // undefined one, gives Ja.
            return ToActiveStringSwedish((UserStatus)statusValue);
        }
        public static string ToActiveStringSwedish(this UserStatus tc)
        {
            return (tc == UserStatus.Deactivated ? "Nej" : "Ja");
        }
    }
}
