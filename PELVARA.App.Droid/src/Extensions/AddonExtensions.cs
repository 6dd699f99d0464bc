/*
 * Maps an Addon's IconId to a fixed resource integer. IconIds 1, 2, 3, 101 and 102 each have their
 * own value, and every other IconId, including 0, gets the default value.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Droid;

namespace PELVARA.App.Droid.Extensions
{
    public static class AddonExtensions
    {

        public static int GetIconResourceId(this Addon addon)
        {
            // The addon must not be null, because IconId is read without a check.
            switch(addon.IconId)
            {
                case 1:
                    return 2131165383;
                case 2:
                    return 2131165389;
                case 3:
                    return 2131165388;
                case 101:
                    return 2131165380;
                case 102:
                    return 2131165390;
                default:
                    return 2131165375;
            }
        }

    }
}
