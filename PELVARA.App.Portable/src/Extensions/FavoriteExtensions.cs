/*
 * Builds favorite-trip info requests and decides when a favorite's departure data is stale, using
 * TimeDifferenceHelper's adjusted UTC now as the clock. NextDepartureWithRealTime is shared by the
 * staleness check and by the display string, so both follow real-time data when it exists.
 */
using System;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using PELVARA.Bob.DTO;

namespace PELVARA.App.Portable.Extensions
{
    public static class FavoriteExtensions
    {
        public static FavoriteInfoRequestV4 ToFavoriteInfoRequest(this Favorite fav)
        {
            var request = new FavoriteInfoRequestV4
            {
                FavoriteId = fav.Id, 
                FromId = fav.FromPoint,
                ToId = fav.ToPoint
            };
                
            // MyPosition is mapped by name; every other point type is cast by numeric value, so
            // the two enums must keep matching numbers.
            if (fav.FromPointType == JourneyPointType.MyPosition)
            {
                request.FromPointType = StopPointType.MyPosition;
            }
            else
            {
                request.FromPointType = (StopPointType)fav.FromPointType;
            }
            
            if(fav.ToPointType == JourneyPointType.MyPosition)
            {
                request.ToPointType = StopPointType.MyPosition;
            }
            else
            {
                request.ToPointType = (StopPointType)fav.ToPointType;
            }
            // The journey is requested for the adjusted current time.
            request.JourneyDateTime = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            request.TrafficTypeIds = fav.TrafficTypeIds;
            return request;
        }


        public static bool IsResyncNeeded(this Favorite favorite)
        {
            // DateTime.MinValue means no departure is known, so it never counts as passed. A
            // resync is needed once the next departure has passed or the last sync is over 15
            // minutes old.
            var nextDepTimePassed = favorite.NextDepartureWithRealTime() > DateTime.MinValue && favorite.NextDepartureWithRealTime() <= TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            var shouldBeResynced = favorite.LastSync < TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.AddMinutes(-15);
            return nextDepTimePassed || shouldBeResynced;
        }
        public static DateTime NextDepartureWithRealTime(this Favorite favorite)
        {
            // Real-time departure is used only when a deviation is flagged and a real-time value
            // is present; otherwise the scheduled departure is used.
            return !favorite.HasRealTimeDeviation ? favorite.NextDeparture : favorite.NextRealTimeDeparture ?? favorite.NextDeparture;
        }
        public static string NextDepartureTimeString(this Favorite favorite)
        {
            // Position and no-departure states take priority over the countdown.
            if (favorite.PositionUnavailable) return Strings.FavoritetabPositionunavailableText;
            if (!favorite.HasDeparture) return Strings.FavoritetabNodeparturesText;
            return (favorite.NextDepartureWithRealTime().Subtract(TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted))
                .ToFavoriteSideDisplay(favorite.NextDepartureWithRealTime());
        }

    }
}
