/*
 * Maps a TrafficType's IconId to a fixed resource integer through a switch with a shared fallback.
 */
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Extensions
{
    public static class TrafficTypeExtensions
    {
        public static int GetTrafficTypeDrawableId(this TrafficType type)
        {
            // A null type, IconId 3 and any unlisted IconId, such as 1 or 10, all return the same
            // value, so a missing or unknown type gets the same icon as type 3.
            if(type == null)
            {
                return 2131165376;
            }

            switch (type.IconId)
            {
                case 2:
                    return 2131165387;

                case 3:
                    return 2131165376;

                case 4:
                    return 2131165377;

                case 5:
                    return 2131165382;

                case 6:
                    return 2131165378;

                case 7:
                    return 2131165385;

                case 8:
                    return 2131165384;

                case 9:
                    return 2131165379;
            }

            return 2131165376;
        }
    }
}
