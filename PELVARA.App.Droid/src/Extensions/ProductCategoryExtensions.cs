/*
 * Maps ticket product categories to fixed icon resource integers for tickets, notifications and
 * travellers.
 */
using PELVARA.Bob.DTO.Ticket;
using Microsoft.Maui.ApplicationModel;

namespace PELVARA.App.Droid.Extensions
{
    public static class ProductCategoryExtensions
    {
        /// <summary>
        /// This method and ToNotificationIconResource use the same table: this one reads a raw
        /// category number, the other reads category.Id. A change to one table must be copied to
        /// the other to keep them equal. Category 1 and every unlisted category return the same
        /// value.
        /// </summary>
        public static int ToTicketIconResource(this int category)
        {
            switch (category)
            {
                case 1:
                    return 2131165365;
                case 2:
                    return 2131165366;
                case 3:
                    return 2131165368;
                case 4:
                    return 2131165367;
                default:
                    return 2131165365;
            }
        }

        public static int ToNotificationIconResource(this TicketProductCategoryV2 category)
        {
            // category must not be null, because Id is read directly.
            switch (category.Id)
            {
                case 1:
                    return 2131165365;
                case 2:
                    return 2131165366;
                case 3:
                    return 2131165368;
                case 4:
                    return 2131165367;
                default:
                    return 2131165365;
            }
        }

        /// <summary>
        /// This table stands alone: categories 1 to 3 have their own values, and everything else,
        /// including 0, gets a fourth, separate fallback.
        /// </summary>
        public static int ToTravellerIconResource(this int category)
        {
            switch (category)
            {
                case 1:
                    return 2131165391;
                case 2:
                    return 2131165392;
                case 3:
                    return 2131165393;
                default:
                    return 2131165394;
            }
        }
    }
}
