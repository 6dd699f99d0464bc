/*
 * Treats a user as verified only when one is given and its Secret is non-empty.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Extensions
{
    public static class BellaUserExtensions
    {
        public static bool IsVerified(this BellaUser? bellaUser)
        {
            if (bellaUser == null) return false;
            return !string.IsNullOrEmpty(bellaUser.Secret);
        }
    }
}
