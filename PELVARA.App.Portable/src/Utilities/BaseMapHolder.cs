using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Design;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.PosRoi.DTO;
using MauiLocation = Microsoft.Maui.Devices.Sensors.Location;

namespace PELVARA.App.Portable.Utilities
{
    /// <summary>
    /// What the travel map draws, apart from how a platform's map draws it: a journey's legs with
    /// their stops, a line's route, a chosen stop, and the live vehicles, which glide from their
    /// previous to their latest position over <see cref="AnimationDuration"/>.
    /// </summary>
    public abstract class BaseMapHolder
    {
        public static readonly TimeSpan AnimationDuration = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan AnimationTick = TimeSpan.FromMilliseconds(100);

        /// <summary>
        /// A vehicle that would move further than this on the screen (pixels) jumps instead of
        /// gliding.
        /// </summary>
        public const double MaxAnimatedScreenDistance = 500;

        /// <summary>
        /// A marker to draw: where, its texts and colours, and the stop it stands for.
        /// </summary>
        public class MapMarker
        {
            public Coordinate Position { get; set; }
            public string Title { get; set; }
            public string Snippet { get; set; }
            public LineColors Color { get; set; }
            public bool Focused { get; set; }
            public int JourneyPointId { get; set; }
        }

        private Timer _animationTimer;

        /// <summary>
        /// The vehicles drawn, by journey id (the title of the vehicle's marker).
        /// </summary>
        public IDictionary<string, IBusOnMap> BusMarkers { get; } = new ConcurrentDictionary<string, IBusOnMap>();

        /// <summary>
        /// The key of the journey drawn, so drawing it again does nothing.
        /// </summary>
        public string LastJourneyKey { get; set; }

        public List<Coordinate> BoundsOfLatestDrawnJourney { get; set; }

        /// <summary>
        /// True while no journey or line is drawn, so the stops of the map are shown.
        /// </summary>
        public bool RedrawMapStops { get; set; } = true;

        public double ZoomLevel { get; set; }

        protected float _latestRenderedZoomLevel;

        /// <summary>
        /// The map's style (the map style JSON): the map's own points of interest and transit
        /// stops are hidden, since the app draws its stops itself.
        /// </summary>
        protected readonly string _jsonStyle =
            "[{\"featureType\":\"poi\",\"stylers\":[{\"visibility\":\"off\"}]}," +
            "{\"featureType\":\"transit.station\",\"stylers\":[{\"visibility\":\"off\"}]}]";

        protected abstract void AnimateBusMarker(JourneyDatagram datagram, IBusOnMap bus, double delta);
        protected abstract void DrawExtraStopPointSelectionMarker(Coordinate position, string title);
        protected abstract void DrawStopPointAreaOnMainThread(MapMarker mapMarker);
        protected abstract IBusOnMap CreateBusMarker(RealtimeMapDataReceivedEventArgs eventArgs, double latitude, double longitude);
        protected abstract void AddDestinationOnMainThread(MapMarker marker);
        protected abstract double ScreenDistance(MauiLocation circleCoordinate, MauiLocation previousCircle);
        protected abstract void AddMapStopMarkerOnMainThread(MapMarker marker);
        protected abstract void AddOriginationOnMainThread(MapMarker marker);
        protected abstract Task AddPolylineAsync(IList<Coordinate> path, LineColors color, bool dotted = false);
        protected abstract void FitCamera(List<Coordinate> bounds, float? zoomLevel = null, bool keepCurrentZoom = false);
        protected abstract void AddOrDrawStopPointCircleOnMainThread(MapMarker mapMarker, bool drawMarker);
        public abstract Task RemoveMapGraphicsOnMainThreadAsync();

        /// <summary>
        /// Draws the journey's legs, their stops, start and end, and fits the camera to them. A
        /// journey already drawn is not drawn again.
        /// </summary>
        public void DrawJourneyRoute(Journey journey, CancellationToken? ct = null)
        {
            if (journey == null || (journey.JourneyKey != null && journey.JourneyKey == LastJourneyKey)) return;
            LastJourneyKey = journey.JourneyKey;
            DrawJourneyRouteAsync(journey, ct ?? CancellationToken.None).ContinueWith(
                t => AnalyticsHelper.Instance.SendException(GetType(), "Could not draw the journey", t.Exception, false, nameof(DrawJourneyRoute)),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Draws a line's route with its stops, the active stop focused, and fits the camera to
        /// the route when asked to.
        /// </summary>
        public async Task DrawLineAsync(Line line, TrafficLine trafficLine, int activeStopPointId, bool fitCamera, CancellationToken? ct = null)
        {
            if (trafficLine == null) return;
            var token = ct ?? CancellationToken.None;
            await RemoveMapGraphicsOnMainThreadAsync().ConfigureAwait(false);
            token.ThrowIfCancellationRequested();

            RedrawMapStops = false;
            LastJourneyKey = null;
            var colors = line?.GetLineBackgroundColorCode() ?? new LineColors { FillColor = Constants.Instance.StandardFillColor };
            var path = trafficLine.Path?.ToList() ?? new List<Coordinate>();
            if (path.Count > 1)
                await AddPolylineAsync(path, colors, trafficLine.TrafficType?.RouteLinkLineDotted ?? false).ConfigureAwait(false);

            var showStops = ZoomLevel > Constants.Instance.ShowStopPointZoomThreshold;
            foreach (var stop in trafficLine.StopPoints ?? new List<StopPoint>())
            {
                token.ThrowIfCancellationRequested();
                var focused = stop.Id == activeStopPointId;
                AddOrDrawStopPointCircleOnMainThread(new MapMarker
                {
                    Position = stop.Coordinate,
                    Title = stop.Name,
                    Color = colors,
                    Focused = focused,
                    JourneyPointId = stop.Id
                }, showStops || focused);
            }

            var bounds = path.Any() ? path : (trafficLine.StopPoints ?? new List<StopPoint>()).Select(s => s.Coordinate).ToList();
            if (fitCamera && bounds.Any())
                FitCamera(bounds);
        }

        /// <summary>
        /// Marks the chosen stop and moves the camera to it.
        /// </summary>
        public async Task LoadStopPointAsync(JourneyPoint point, CancellationToken? ct = null)
        {
            if (point == null) return;
            var token = ct ?? CancellationToken.None;
            var position = new Coordinate(point.Latitude, point.Longitude);
            if (point.Latitude == 0 && point.Longitude == 0)
            {
                var stop = await StopPointHelper.Instance.GetStopPointAsync(point.Id).ConfigureAwait(false);
                if (stop?.Coordinate == null) return;
                position = (Coordinate)stop.Coordinate;
            }
            token.ThrowIfCancellationRequested();

            await RemoveMapGraphicsOnMainThreadAsync().ConfigureAwait(false);
            token.ThrowIfCancellationRequested();
            LastJourneyKey = null;
            DrawExtraStopPointSelectionMarker(position, point.Name);
            FitCamera(new List<Coordinate> { position }, Constants.Instance.ShowStopPointZoomThreshold + 2);
        }

        /// <summary>
        /// Adds a vehicle at its first position, or sets out its move to a new one.
        /// </summary>
        public void DrawBusOnMap(RealtimeMapDataReceivedEventArgs e)
        {
            if (e?.Datagram == null) return;
            var key = e.Datagram.Journey.ToString();
            if (BusMarkers.TryGetValue(key, out var bus) && bus != null)
            {
                bus.Previous = CurrentPosition(bus);
                bus.Current = e.Datagram;
                bus.Timestamp = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted;
                bus.LineInfo = e.LineInfo ?? bus.LineInfo;
            }
            else
            {
                BusMarkers[key] = CreateBusMarker(e, e.Datagram.Northing, e.Datagram.Easting);
            }
        }

        /// <summary>
        /// Starts moving the vehicles, every <see cref="AnimationTick"/>.
        /// </summary>
        protected void StartTimer()
        {
            StopTimer();
            _animationTimer = new Timer(_ => AnimateBuses(), null, AnimationTick, AnimationTick);
        }

        public void StopTimer()
        {
            _animationTimer?.Dispose();
            _animationTimer = null;
        }

        /// <summary>
        /// A stop is drawn when the map is zoomed in enough for its change priority: the
        /// threshold zoom, less one level per priority step.
        /// </summary>
        protected bool ShouldDraw(int priority, double zoom)
        {
            return zoom >= Constants.Instance.ShowStopPointZoomThreshold - Math.Max(0, priority);
        }

        /// <summary>
        /// The great-circle distance in metres.
        /// </summary>
        protected static double DistanceBetweenPoints(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            const double EarthRadius = 6371000;
            var dLat = ToRadians(latitude2 - latitude1);
            var dLon = ToRadians(longitude2 - longitude1);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                    + Math.Cos(ToRadians(latitude1)) * Math.Cos(ToRadians(latitude2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// The padding around a fitted route: a quarter of the smaller side for a short route
        /// (under a kilometre), an eighth for a longer one.
        /// </summary>
        protected static int CalculateCameraFitPadding(int distanceBetweenPoints, int width, int height)
        {
            var side = Math.Max(0, Math.Min(width, height));
            return distanceBetweenPoints < 1000 ? side / 4 : side / 8;
        }

        /// <summary>
        /// Where a moving vehicle is now: between its two positions, by the part of the
        /// animation time gone.
        /// </summary>
        protected JourneyDatagram CurrentPosition(IBusOnMap bus)
        {
            var delta = AnimationDelta(bus);
            return Interpolate(bus.Previous ?? bus.Current, bus.Current, delta);
        }

        private double AnimationDelta(IBusOnMap bus)
        {
            var elapsed = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted - bus.Timestamp;
            return Math.Min(1, Math.Max(0, elapsed.TotalMilliseconds / AnimationDuration.TotalMilliseconds));
        }

        internal static JourneyDatagram Interpolate(JourneyDatagram from, JourneyDatagram to, double delta)
        {
            if (from == null || delta >= 1) return to;
            return new JourneyDatagram
            {
                Timestamp = to.Timestamp,
                Journey = to.Journey,
                Speed = to.Speed,
                Heading = to.Heading,
                Easting = from.Easting + (to.Easting - from.Easting) * delta,
                Northing = from.Northing + (to.Northing - from.Northing) * delta,
                Checksum = to.Checksum,
                PositionQuality = to.PositionQuality
            };
        }

        private void AnimateBuses()
        {
            foreach (var bus in BusMarkers.Values.ToList())
            {
                // A vehicle that has reached its last position is not drawn again until a new one arrives.
                if (bus?.Current == null || bus.Previous == null || ReferenceEquals(bus.Previous, bus.Current)) continue;
                try
                {
                    var delta = AnimationDelta(bus);
                    var jump = ScreenDistance(new MauiLocation(bus.Current.Northing, bus.Current.Easting), new MauiLocation(bus.Previous.Northing, bus.Previous.Easting)) > MaxAnimatedScreenDistance;
                    if (jump) delta = 1;
                    AnimateBusMarker(Interpolate(bus.Previous, bus.Current, delta), bus, delta);
                    if (delta >= 1) bus.Previous = bus.Current;
                }
                catch (Exception e)
                {
                    AnalyticsHelper.Instance.SendException(GetType(), "Could not move a vehicle on the map", e, false, nameof(AnimateBuses));
                }
            }
        }

        private async Task DrawJourneyRouteAsync(Journey journey, CancellationToken ct)
        {
            await RemoveMapGraphicsOnMainThreadAsync().ConfigureAwait(false);
            ct.ThrowIfCancellationRequested();
            RedrawMapStops = false;

            var bounds = new List<Coordinate>();
            var routeLinks = journey.RouteLinks ?? new List<RouteLink>();
            foreach (var routeLink in routeLinks)
            {
                ct.ThrowIfCancellationRequested();
                var colors = routeLink.Line?.GetLineBackgroundColorCode() ?? new LineColors { FillColor = Constants.Instance.StandardFillColor };
                var path = routeLink.Path?.ToList() ?? new List<Coordinate>();
                if (path.Count < 2)
                {
                    path = new[] { routeLink.From?.Coordinate }
                        .Concat((routeLink.PointsOnRoute ?? new List<RouteLinkPoint>()).Select(p => (Coordinate?)p.Coordinate))
                        .Concat(new[] { routeLink.To?.Coordinate })
                        .Where(c => c.HasValue).Select(c => c.Value).ToList();
                }
                var dotted = (routeLink.Line?.TrafficType?.IsWalk ?? false) || (routeLink.Line?.TrafficType?.RouteLinkLineDotted ?? false);
                if (path.Count > 1)
                    await AddPolylineAsync(path, colors, dotted).ConfigureAwait(false);
                bounds.AddRange(path);

                if (routeLink.Line?.TrafficType?.IsWalk ?? false) continue;
                foreach (var point in routeLink.PointsOnRoute ?? new List<RouteLinkPoint>())
                {
                    AddMapStopMarkerOnMainThread(new MapMarker
                    {
                        Position = point.Coordinate,
                        Title = point.Name,
                        Snippet = (point.RealTimeArrivalDateTime ?? point.ArrivalDateTime).ToLocalTimeFormat(),
                        Color = colors,
                        JourneyPointId = point.Id
                    });
                }
            }

            var first = routeLinks.FirstOrDefault();
            var last = routeLinks.LastOrDefault();
            if (first?.From != null)
            {
                AddOriginationOnMainThread(new MapMarker
                {
                    Position = first.From.Coordinate,
                    Title = first.From.Name,
                    Snippet = (first.RealTimeDepartureDateTime ?? first.DepartureDateTime).ToLocalTimeFormat(),
                    JourneyPointId = first.From.Id
                });
                bounds.Add(first.From.Coordinate);
            }
            if (last?.To != null)
            {
                AddDestinationOnMainThread(new MapMarker
                {
                    Position = last.To.Coordinate,
                    Title = last.To.Name,
                    Snippet = (last.RealTimeArrivalDateTime ?? last.ArrivalDateTime).ToLocalTimeFormat(),
                    JourneyPointId = last.To.Id
                });
                bounds.Add(last.To.Coordinate);
            }

            ct.ThrowIfCancellationRequested();
            if (bounds.Any())
                FitCamera(bounds);
        }

        private static double ToRadians(double degrees) => degrees * Math.PI / 180;
    }
}
