/*
 * Turns journey searches, picked points, account actions, attestation results, disturbance
 * subscriptions and favourites into analytics payloads that callers can hand on. Each factory
 * method creates a new AnalyticsEventArgs with a fixed event name from AnalyticsConstants and
 * fills its Parameters with values derived from its argument. The exceptions are
 * AppendSearchParameters, which changes and returns the ecommerce object passed in, and
 * RegisterWithEmail, which builds a user-property payload instead of an event. No state is kept
 * between calls, so the methods can be called in any order.
 */
using System;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Utilities
{
    /// <summary>
    /// Holds no state. Every member is a pure builder except AppendSearchParameters, which changes
    /// its argument.
    /// </summary>
    public static class AnalyticsBuilder
    {
        public static class Events
        {
            /// <summary>
            /// Builds the journey search event with a label of the form "FromName - ToName", for
            /// example "Central - Airport", plus the from and to ids, the time, the direction and
            /// the traffic types. string.Format writes a null name as an empty string, so a missing
            /// name gives a label such as " - Airport".
            /// </summary>
            public static AnalyticsEventArgs Search(JourneySearchAnalyticsCensored js)
            {
                var label = string.Format("{0} - {1}", js.FromName, js.ToName);
                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.JourneySearch);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchLabel, label);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchFrom, js.FromId.ToString());
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTo, js.ToId.ToString());
                // The time goes through ToUtcString so that every search event carries its time in
                // one format, whatever the device's time zone.
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTime, js.JourneyDateTime.ToUtcString());
                // Only Direction.Arrival maps to "Arrival". Every other Direction value is
                // reported as "Departure".
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchDirection, js.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                // TrafficTypes is passed through exactly as the search object holds it. The
                // Favorite builders, by contrast, join their id list themselves.
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, js.TrafficTypes);
                return analyticsEventArgs;
            }
			
			/// <summary>
			/// Adds the search context to an existing ecommerce event, changes it in place and
			/// returns that same instance so calls can be chained. Origin and Destination take the
			/// plain names. The ids, time, direction and traffic types go onto every product as
			/// custom dimensions, not onto the event itself.
			/// </summary>
			public static AnalyticsEcommerceEventArgs AppendSearchParameters(AnalyticsEcommerceEventArgs ecommerceEventArgs, JourneySearchAnalyticsCensored journeySearch)
            {
                ecommerceEventArgs.Origin = journeySearch.FromName;
                ecommerceEventArgs.Destination = journeySearch.ToName;
                // If Products is empty, only Origin and Destination change. The keys are written
                // with Add, not overwritten, so every call adds all five dimensions to each
                // product again.
                foreach (var product in ecommerceEventArgs.Products)
                {
                    product.CustomDimensions.Add(AnalyticsConstants.Parameter.JourneySearchFrom, journeySearch.FromId.ToString());
                    product.CustomDimensions.Add(AnalyticsConstants.Parameter.JourneySearchTo, journeySearch.ToId.ToString());
                    product.CustomDimensions.Add(AnalyticsConstants.Parameter.JourneySearchTime, journeySearch.JourneyDateTime.ToUtcString());
                    product.CustomDimensions.Add(AnalyticsConstants.Parameter.JourneySearchDirection, journeySearch.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                    product.CustomDimensions.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, journeySearch.TrafficTypes);
                }
                return ecommerceEventArgs;
            }

            /// <summary>
            /// Reports which point the user picked and at which step of the search. Start, From and
            /// To each get their own step label. Any other step value keeps the generic
            /// "JourneyPoint".
            /// </summary>
            public static AnalyticsEventArgs PickedPoint(JourneySearchStep step, JourneyPoint point)
            {
                var pStep = "JourneyPoint";
                switch (step)
                {
                    case JourneySearchStep.Start:
                        pStep = "JourneyPointStart";
                        break;
                    case JourneySearchStep.From:
                        pStep = "JourneyPointFrom";
                        break;
                    case JourneySearchStep.To:
                        pStep = "JourneyPointTo";
                        break;
                }
                var pId = "unknown";
                // The point id depends on the type. The user's own position is always reported as
                // "MyPosition", map coordinates become "latitude_longitude", and every other type
                // uses the point's Id.
                switch (point.Type)
                {
                    case JourneyPointType.MyPosition:
                        pId = "MyPosition";
                        break;
                    case JourneyPointType.MapCoordinates:
                        // Interpolation formats the doubles with the current culture. For 59.33
                        // and 18.06 this gives "59.33_18.06", but a culture that uses a decimal
                        // comma gives "59,33_18,06".
                        pId = $"{point.Latitude}_{point.Longitude}";
                        break;
                    default:
                        pId = point.Id.ToString();
                        break;
                }

                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.PickedPoint);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneyPointStep, pStep);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneyPointId, pId);
                return analyticsEventArgs;
            }

            /// <summary>
            /// Uses the same step and point-id mapping as PickedPoint, and only the event name
            /// differs (PickedMapPosition). A change to either mapping has to be made in both
            /// methods to keep the two events comparable.
            /// </summary>
            public static AnalyticsEventArgs PickedMapPoint(JourneySearchStep step, JourneyPoint point)
            {
                var pStep = "JourneyPoint";
                switch (step)
                {
                    case JourneySearchStep.Start:
                        pStep = "JourneyPointStart";
                        break;
                    case JourneySearchStep.From:
                        pStep = "JourneyPointFrom";
                        break;
                    case JourneySearchStep.To:
                        pStep = "JourneyPointTo";
                        break;
                }
                var pId = "unknown";
                switch (point.Type)
                {
                    case JourneyPointType.MyPosition:
                        pId = "MyPosition";
                        break;
                    case JourneyPointType.MapCoordinates:
                        pId = $"{point.Latitude}_{point.Longitude}";
                        break;
                    default:
                        pId = point.Id.ToString();
                        break;
                }

                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.PickedMapPosition);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneyPointStep, pStep);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneyPointId, pId);
                return analyticsEventArgs;
            }

            /// <summary>
            /// Sets a user property rather than logging an event. True sends the string "true", and
            /// false sends null instead of "false".
            /// </summary>
            public static AnalyticsUserPropertyEventArgs RegisterWithEmail(bool email) => new AnalyticsUserPropertyEventArgs(AnalyticsConstants.UserProperty.EmailRegistered, email ? "true" : null);

            /// <summary>
            /// These four account events carry no parameters. The event name alone records that the
            /// action happened.
            /// </summary>
            public static AnalyticsEventArgs RegisterUser() => new AnalyticsEventArgs(AnalyticsConstants.EventName.SignUp);

            public static AnalyticsEventArgs WipeUser() => new AnalyticsEventArgs(AnalyticsConstants.EventName.WipeUser);

            public static AnalyticsEventArgs MigrateUser() => new AnalyticsEventArgs(AnalyticsConstants.EventName.MigrateUser);

            public static AnalyticsEventArgs RequestSMSCode() => new AnalyticsEventArgs(AnalyticsConstants.EventName.RequestSMSCode);

            /// <summary>
            /// Favourites over the stored maximum were deleted at startup; Count says how many.
            /// </summary>
            public static AnalyticsEventArgs FavoritesAmountDeletedStartup(int count)
            {
                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.FavoritesAmountDeletedStartup);
                // The count is added as an int, not converted to a string as most other parameters
                // are, so its type reaches the receiver unchanged.
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.Count, count);
                return analyticsEventArgs;
            }

            /// <summary>
            /// The action enum is stored by its member name through ToString, so renaming an enum
            /// member changes the value that gets reported.
            /// </summary>
            public static AnalyticsEventArgs AttestationTooHighPressure(AnalyticsConstants.AttestationAction action)
            {
                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.AttestTooHighPressure);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.AttestationAction, action.ToString());
                return analyticsEventArgs;
            }

            /// <summary>
            /// Both the action and the state are stored as enum member names, giving pairs of names
            /// that can be grouped together on the receiving side.
            /// </summary>
            public static AnalyticsEventArgs AttestationStatus(AnalyticsConstants.AttestationAction action, AnalyticsConstants.State state)
            {
                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.AttestationStatus);
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.AttestationAction, action.ToString());
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.AttestationState, state.ToString());
                return analyticsEventArgs;
            }

            public static AnalyticsEventArgs AttestationServiceAvailable(bool available)
            {
                var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.AttestationServiceAvailable);
                // The flag is added as a bool, not a string, unlike the direction and the "true"
                // user property elsewhere in this class.
                analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.Available, available);
                return analyticsEventArgs;
            }

            /// <summary>
            /// Create, Edit and Remove send the same two parameters and differ only in event name.
            /// Keep the three in step if a parameter is added.
            /// </summary>
            public static class DisturbanceSubscription
            {
                public static AnalyticsEventArgs Create(EditDisturbanceSubscriptionModel model)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.AddDisturbanceSubscription);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionLabel, $"Line {model.Line.LineNo}");
                    // Active is passed as-is, so the event records the subscription's active flag
                    // as it stood in the model when the event was built.
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionActive, model.Active);
                    return analyticsEventArgs;
                }

                public static AnalyticsEventArgs Edit(EditDisturbanceSubscriptionModel model)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.EditDisturbanceSubscription);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionLabel, $"Line {model.Line.LineNo}");
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionActive, model.Active);
                    return analyticsEventArgs;
                }

                public static AnalyticsEventArgs Remove(EditDisturbanceSubscriptionModel model)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.RemoveDisturbanceSubscription);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionLabel, $"Line {model.Line.LineNo}");
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.DisturbanceSubscriptionActive, model.Active);
                    return analyticsEventArgs;
                }
            }

            /// <summary>
            /// Builds the favourite events from a stored Favorite. The parameter keys are shared
            /// with journey search, so favourite and normal searches can be compared, but no
            /// JourneySearchTime is sent.
            /// </summary>
            public static class Favorite
            {
                public static AnalyticsEventArgs Search(Business.Entities.Favorite favorite)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.SearchFavorite);
                    // The + operator treats a null name as empty, so the label still has the " - "
                    // separator when a name is missing.
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchLabel, favorite.FromName + " - " + favorite.ToName);
                    // A favourite that starts at the user's position sends "MyPosition" instead of
                    // its stored FromPoint. This matches the value PickedPoint uses for the same
                    // case.
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchFrom, favorite.FromPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.FromPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTo, favorite.ToPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.ToPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchDirection, favorite.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                    // The traffic type ids are joined with commas, for example ids 1 and 3 give
                    // "1,3". An empty list gives an empty string.
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, string.Join(",", favorite.TrafficTypeIds));
                    return analyticsEventArgs;
                }

                /// <summary>
                /// Uses the same parameter set as Search, under the AddFavorite event name.
                /// </summary>
                public static AnalyticsEventArgs Add(Business.Entities.Favorite favorite)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.AddFavorite);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchLabel, favorite.FromName + " - " + favorite.ToName);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchFrom, favorite.FromPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.FromPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTo, favorite.ToPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.ToPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchDirection, favorite.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, string.Join(",", favorite.TrafficTypeIds));
                    return analyticsEventArgs;
                }

                /// <summary>
                /// Uses the same parameter set as Search, under the EditFavorite event name. The
                /// values come from the favourite passed in, which is usually the edited state.
                /// </summary>
                public static AnalyticsEventArgs Edit(Business.Entities.Favorite favorite)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.EditFavorite);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchLabel, favorite.FromName + " - " + favorite.ToName);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchFrom, favorite.FromPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.FromPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTo, favorite.ToPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.ToPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchDirection, favorite.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, string.Join(",", favorite.TrafficTypeIds));
                    return analyticsEventArgs;
                }

                /// <summary>
                /// Uses the same parameter set as Search, under the RemoveFavorite event name. The
                /// favourite is only read, so the caller can build this event before or after the
                /// deletion.
                /// </summary>
                public static AnalyticsEventArgs Remove(Business.Entities.Favorite favorite)
                {
                    var analyticsEventArgs = new AnalyticsEventArgs(AnalyticsConstants.EventName.RemoveFavorite);

                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchLabel, favorite.FromName + " - " + favorite.ToName);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchFrom, favorite.FromPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.FromPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTo, favorite.ToPointType == Business.Entities.JourneyPointType.MyPosition ? "MyPosition" : favorite.ToPoint);
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchDirection, favorite.Direction == PELVARA.Api.DTO.Journey.Direction.Arrival ? "Arrival" : "Departure");
                    analyticsEventArgs.Parameters.Add(AnalyticsConstants.Parameter.JourneySearchTrafficTypes, string.Join(",", favorite.TrafficTypeIds));

                    return analyticsEventArgs;
                }
            }
        }
    }
}
