/*
 * Maps an integer id to a fixed resource integer through a switch over ids 1 to 9, 101, 102 and
 * 113. Any other id, including zero and negative ids, returns the same value as 101.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Droid;

namespace PELVARA.App.Droid.Extensions
{
    public static class PredefinedProductExtensions
    {
        /// <summary>
        /// As an extension on int, this method is offered on every int wherever the namespace is
        /// imported, not only on product ids.
        /// </summary>
        public static int ToDrawableId(this int id)
        {
            switch (id)
            {
                case 1:
                    return 2131165422;
                case 2:
                    return 2131165381;
                case 3:
                    return 2131165369;
                case 4:
                    return 2131165366;
                case 5:
                    return 2131165367;
                case 6:
                    return 2131165420;
                case 7:
                    return 2131165421;
                case 8:
                    return 2131165389;
                case 9:
                    return 2131165388;
                case 101:
                    return 2131165365;
                case 102:
                    return 2131165368;
                case 113:
                    return 2131165383;
                default:
                    return 2131165365;
            }
        }

    }
}
