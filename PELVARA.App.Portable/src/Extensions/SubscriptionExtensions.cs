/*
 * Builds display strings for subscriptions. Price text fills the
 * Strings.CreateTicketSubscriptionPriceText format with the amount divided by 100 and the validity
 * text from SecondsToDaysOrHoursOrMinutes. The validity line joins the zone names, the validity
 * text and the traveller names with ", ".
 */
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Models;
using PELVARA.App.Portable.Operations;
using BUser = PELVARA.Api.DTO.User;
using ZonePresentation = PELVARA.App.Portable.Business.Entities.ZonePresentation;

namespace PELVARA.App.Portable.Extensions
{
    public static class SubscriptionExtensions
    {
        public static string GetPriceString(this BuySubscriptionModel model)
        {
            // TotalAmount100 is an int, so the division truncates. For example, 12950 gives 129,
            // and the unset value -1 gives 0.
            return string.Format(Strings.CreateTicketSubscriptionPriceText, model.TotalAmount100 / 100, model.ValidityInSeconds.SecondsToDaysOrHoursOrMinutes());
        }
        public static string GetPriceString(this Business.Entities.Subscription sub)
        {
            return string.Format(Strings.CreateTicketSubscriptionPriceText, sub.Price / 100, sub.ValidityInSeconds.SecondsToDaysOrHoursOrMinutes());
        }

        public static string GetValidityString(this Business.Entities.Subscription subscription)
        {
            // Reduces the subscription to its zones, validity and traveller names, then formats
            // them with the overload below.
            return GetValidityString(subscription?.Zones, subscription.ValidityInSeconds, subscription.Travellers.Select(x => x.Name));
        }

        static string GetValidityString(IEnumerable<ZonePresentation> zonePresentations, double validityInSeconds, IEnumerable<string> travellerCategoryName)
        {
            // Null zones become an empty string, so the result then starts with ", ".
            var zones = string.Join(", ", zonePresentations?.Select(z => z.ZoneName) ?? Enumerable.Empty<string>());
            var validity = validityInSeconds.SecondsToDaysOrHoursOrMinutes();
            var types = string.Join(", ", travellerCategoryName);
            // Zones A and B with the traveller Adult give "A, B, V, Adult", where V is the
            // validity text.
            return string.Join(", ", new[] { zones, validity, types });
        }
    }

}
