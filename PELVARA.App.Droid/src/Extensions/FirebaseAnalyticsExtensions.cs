/*
 * Turns the analytics enums EventName, Parameter and UserProperty into fixed snake_case strings
 * for Firebase Analytics. Each overload is a plain switch, so every new enum member needs its own
 * case. Any value without a case throws KeyNotFoundException rather than returning a string.
 */
namespace PELVARA.App.Droid.Extensions
{
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Entities;
using static PELVARA.App.Portable.Utilities.AnalyticsConstants;

    public static class FirebaseAnalyticsExtensions
    {

        /// <summary>
        /// Compound nouns stay as one word: AddDisturbanceSubscription becomes
        /// "add_disturbancesubscription", while PickedJourneypoint becomes "picked_journeypoint".
        /// </summary>
        public static string ToFireBaseString(this EventName eventType)
        {
            switch (eventType)
            {
                case EventName.AddFavorite:
                    return "add_favorite";
                case EventName.EditFavorite:
                    return "edit_favorite";
                case EventName.RemoveFavorite:
                    return "remove_favorite";
                case EventName.SearchFavorite:
                    return "search_favorite";
                case EventName.AddDisturbanceSubscription:
                    return "add_disturbancesubscription";
                case EventName.EditDisturbanceSubscription:
                    return "edit_disturbancesubscription";
                case EventName.RemoveDisturbanceSubscription:
                    return "remove_disturbancesubscription";
                case EventName.MigrateUser:
                    return "migrate_user";
                case EventName.WipeUser:
                    return "wipe_user";
				case EventName.PickedJourneypoint:
					return "picked_journeypoint";
                case EventName.PickedMapposition:
                    return "picked_mapposition";
                default:
                    // The interpolated message names the unmapped member, so the exception alone
                    // shows which case is missing.
                    throw new KeyNotFoundException($"String for AnalyticsConstants.EventName.{eventType} could not be found");
            }
        }

        public static string ToFireBaseString(this Parameter paramenter)
        {
            switch (paramenter)
            {
                case Parameter.Direction:
                    return "direction";
                case Parameter.Label:
                    return "label";
                case Parameter.Time:
                    return "time";
                case Parameter.Traffictypes:
                    return "traffictypes";
                // Drivalue returns the same "label" string as Label, so values of both parameters
                // are reported under one key and the key alone cannot tell them apart.
                case Parameter.Drivalue:
                    return "label";
                case Parameter.Active:
                    return "active";
                case Parameter.JourneypointStep:
                    return "journeypoint_step";
                case Parameter.JourneypointId:
                    return "journeypoint_id";
                default:
                    throw new KeyNotFoundException($"String for AnalyticsConstants.Parameter.{paramenter} could not be found");
            }
        }

        /// <summary>
        /// Only EmailRegistered and SignedIn are mapped; any other UserProperty throws.
        /// </summary>
        public static string ToFireBaseString(this UserProperty userProperty)
        {
            switch (userProperty)
            {
                case UserProperty.EmailRegistered:
                    return "email_registered";
                case UserProperty.SignedIn:
                    return "signed_in";
                default:
                    throw new KeyNotFoundException($"String for AnalyticsConstants.UserProperty.{userProperty} could not be found");
            }
        }

    }

}
