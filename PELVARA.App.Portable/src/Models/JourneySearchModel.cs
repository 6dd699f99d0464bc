/*
 * Holds the journey planner's search state and turns it into a JourneySearch request, or into a
 * Favorite and back. Changes to the points, the traffic types, the time-and-direction pair or a
 * loaded favourite all go through OnSearchParametersUpdated. It sets NewSearchNeeded, raises
 * SearchParametersUpdated and, once both points exist, NewSearchRequested; ToJourneySearchNew
 * clears the flag again. Points travel as string ids built by PointId and SearchIdAsync and
 * rebuilt by ToJourneyPoint, so the "latitude_longitude" format written on one side must match
 * what is parsed on the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Helpers;
using Journey = PELVARA.App.Portable.Business.Entities.Journey;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// The journey planner's search: from and to points, the time and whether it is a departure
    /// or arrival time, the traffic types, and the journeys found. Changing a search parameter
    /// raises SearchParametersUpdated and marks a new search as needed; new journeys raise
    /// ResultUpdated.
    /// </summary>
    public class JourneySearchModel
    {
        /// <summary>
        /// Journeys asked for after and before the search time in a new search (as many after as
        /// FavoriteHelper's search asks for).
        /// </summary>
        public const int AfterLimit = 9;
        public const int BeforeLimit = 1;

        private JourneyPoint _from;
        private JourneyPoint _to;
        private List<Journey> _journeys = new List<Journey>();
        private List<int> _selectedTrafficTypeIds = new List<int>();

        public event EventHandler SearchParametersUpdated = delegate { };
        public event EventHandler NewSearchRequested = delegate { };
        public event EventHandler ResultUpdated = delegate { };

        /// <param name="fromMyPosition">Start the search at the user's position.</param>
        public JourneySearchModel(bool fromMyPosition)
        {
            // Without fromMyPosition, From stays null, so no NewSearchRequested fires until both
            // points have been set.
            if (fromMyPosition) _from = JourneyPoint.MyPosition();
            // The start time is the adjusted UTC now; GetTimeButtonText converts it to local time
            // only for display.
            SearchDate = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
        }

        public JourneyPoint From
        {
            get => _from;
            set { _from = value; OnSearchParametersUpdated(); }
        }

        public JourneyPoint To
        {
            get => _to;
            set { _to = value; OnSearchParametersUpdated(); }
        }

        public DateTime SearchDate { get; set; }

        public Direction Direction { get; private set; } = Direction.Departure;

        public List<TrafficType> AvailableTrafficTypes { get; set; } = new List<TrafficType>();

        public List<int> SelectedTrafficTypeIds
        {
            get => _selectedTrafficTypeIds;
            // A null assignment becomes an empty list, so ToFavorite and ToJourneySearchNew can
            // copy the selection without a null check.
            set { _selectedTrafficTypeIds = value ?? new List<int>(); OnSearchParametersUpdated(); }
        }

        public List<Journey> Journeys
        {
            get => _journeys;
            // Null becomes an empty list, and ResultUpdated fires on every assignment, even when
            // the same list is assigned again.
            set { _journeys = value ?? new List<Journey>(); ResultUpdated?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// True after a search parameter changed, until the next search.
        /// </summary>
        public bool NewSearchNeeded { get; private set; }

        /// <summary>
        /// True when either point is the user's position, because SearchIdAsync then needs a
        /// location fix; a null point does not count.
        /// </summary>
        public bool IsPositionRequired =>
            From?.Type == JourneyPointType.MyPosition || To?.Type == JourneyPointType.MyPosition;

        public void SetDateTimeDirection(DateTime dateTime, Direction direction)
        {
            SearchDate = dateTime;
            Direction = direction;
            // SearchDate and Direction are both set before the single notification, so listeners
            // never see one updated without the other.
            OnSearchParametersUpdated();
        }

        public void SwitchJourneyPoints()
        {
            (_from, _to) = (_to, _from);
            // Swapping the fields rather than the properties raises one notification instead of
            // two.
            OnSearchParametersUpdated();
        }

        /// <summary>
        /// Takes the favourite's points, direction and traffic types; the time becomes now.
        /// </summary>
        public void UpdateModel(Favorite favorite)
        {
            // Fields are assigned directly so the whole favourite raises one
            // SearchParametersUpdated at the end rather than one per property.
            _from = ToJourneyPoint(favorite.FromPoint, favorite.FromName, favorite.FromPointType);
            _to = ToJourneyPoint(favorite.ToPoint, favorite.ToName, favorite.ToPointType);
            Direction = favorite.Direction;
            // The ids are copied, so later edits to the selection leave the favourite's list
            // untouched; a null list means no selection.
            _selectedTrafficTypeIds = favorite.TrafficTypeIds?.ToList() ?? new List<int>();
            SearchDate = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
            OnSearchParametersUpdated();
        }

        public Favorite ToFavorite()
        {
            // A missing point is stored as MyPosition with an empty id, since PointId returns
            // empty for null, and ToJourneyPoint later rebuilds it as the user's position.
            return new Favorite
            {
                FromName = From?.Name,
                FromPoint = PointId(From),
                FromPointType = From?.Type ?? JourneyPointType.MyPosition,
                ToName = To?.Name,
                ToPoint = PointId(To),
                ToPointType = To?.Type ?? JourneyPointType.MyPosition,
                Direction = Direction,
                TrafficTypeIds = SelectedTrafficTypeIds.ToList(),
            };
        }

        public string GetDirection() =>
            Direction == Direction.Arrival ? Strings.PickJourneycardArrivaltimeButton : Strings.PickJourneycardDeparturetimeButton;

        /// <summary>
        /// "g" is the current culture's short date followed by its short time.
        /// </summary>
        public string GetTimeButtonText() => SearchDate.ToLocalTime().ToString("g", CultureInfo.CurrentCulture);

        /// <summary>
        /// The search for the model's parameters. A point at the user's position is given by
        /// the current location ("latitude_longitude"); map points by their coordinates.
        /// </summary>
        public async Task<JourneySearch> ToJourneySearchNew()
        {
            // The flag clears before the awaits, so it already reads false while the location
            // lookup runs or if it fails.
            NewSearchNeeded = false;
            // Both points must be set, because SearchIdAsync reads the Type of the point it is
            // given and From.Type and To.Type are read here.
            return new JourneySearch
            {
                FromId = await SearchIdAsync(From).ConfigureAwait(false),
                FromPointType = From.Type,
                ToId = await SearchIdAsync(To).ConfigureAwait(false),
                ToPointType = To.Type,
                JourneyDateTime = SearchDate,
                Direction = Direction,
                AfterLimit = AfterLimit,
                BeforeLimit = BeforeLimit,
                TrafficTypeIds = SelectedTrafficTypeIds.ToList(),
            };
        }

        private void OnSearchParametersUpdated()
        {
            NewSearchNeeded = true;
            SearchParametersUpdated?.Invoke(this, EventArgs.Empty);
            // NewSearchRequested waits for both points, since a search with one of them missing
            // cannot be built.
            if (From != null && To != null) NewSearchRequested?.Invoke(this, EventArgs.Empty);
        }

        private static async Task<string> SearchIdAsync(JourneyPoint point)
        {
            if (point.Type == JourneyPointType.MyPosition)
            {
                var location = await LocationHelper.Instance.GetLocationAsync().ConfigureAwait(false);
                // With no location fix the id is an empty string rather than an exception.
                return location == null ? string.Empty : Coordinates(location.Latitude, location.Longitude);
            }
            return PointId(point);
        }

        private static string PointId(JourneyPoint point)
        {
            // Null and MyPosition both give an empty id; the current location is filled in only by
            // SearchIdAsync at search time.
            if (point == null || point.Type == JourneyPointType.MyPosition) return string.Empty;
            return point.Type == JourneyPointType.MapCoordinates
                ? Coordinates(point.Latitude, point.Longitude)
                : point.Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invariant culture keeps the dot as decimal separator, so 57.7 and 11.97 give
        /// "57.7_11.97" in any locale, and ToJourneyPoint can split on '_' and parse it back.
        /// </summary>
        private static string Coordinates(double latitude, double longitude) =>
            $"{latitude.ToString(CultureInfo.InvariantCulture)}_{longitude.ToString(CultureInfo.InvariantCulture)}";

        private static JourneyPoint ToJourneyPoint(string pointId, string name, JourneyPointType type)
        {
            if (type == JourneyPointType.MyPosition) return JourneyPoint.MyPosition();
            if (type == JourneyPointType.MapCoordinates)
            {
                // A null id splits into a single empty part and fails the two-part check.
                var parts = (pointId ?? string.Empty).Split('_');
                if (parts.Length == 2
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                {
                    var mapPoint = JourneyPoint.MapCoordinate(latitude, longitude);
                    // A null stored name keeps the name that MapCoordinate gave the point.
                    mapPoint.Name = name ?? mapPoint.Name;
                    return mapPoint;
                }
            }
            // Stop types, and map points whose id fails to parse, end here; an unparsable id
            // leaves id at 0.
            int.TryParse(pointId, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id);
            return JourneyPoint.StopPoint(id, name, type);
        }
    }
}
