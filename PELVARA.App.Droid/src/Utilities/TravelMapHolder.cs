/*
 * Shows journeys, stop points and live buses on an Android Google Map. Every stop point is loaded
 * once into a quadtree, and on each camera change the stops inside the visible region are searched
 * and drawn as markers. Drawing a route as polylines with origin, destination and stop markers
 * switches that layer off, and RemoveMapGraphicsOnMainThreadAsync switches it back on. Live buses
 * are pairs of arrow and circle markers, and a custom info window adapter turns their titles and
 * '#'-joined snippets into views. InitializeAsync must run after the constructor, because the
 * quadtree that camera changes and centring search is only created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.VectorDrawable.Graphics.Drawable;
using Microsoft.Maui.ApplicationModel;
using PELVARA.Api.DTO.Journey;
using PELVARA.App.Droid.Cards;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry;
using PELVARA.App.Portable.Business.Entities.Imported.Maps.QuadTree;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Design;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Utilities;
using PELVARA.PosRoi.DTO;
using static Android.Views.ViewGroup;
using Point = PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry.Point;
using Coordinate = PELVARA.App.Portable.Business.Entities.Coordinate;
using Line = PELVARA.App.Portable.Business.Entities.Line;
using RouteLinkExtensions = PELVARA.App.Portable.Extensions.RouteLinkExtensions;
using Constants = PELVARA.App.Portable.Constants;

namespace PELVARA.App.Droid.Utilities
{
    /// <summary>
    /// Android side of BaseMapHolder: the base class decides what to draw and calls these
    /// overrides, which turn its marker, line and camera requests into Google Maps objects.
    /// </summary>
    class TravelMapHolder: BaseMapHolder
    {
        /// <summary>
        /// Set in the constructor, which also wires the style, click handler and info window
        /// adapter, so every marker and polyline here goes through this instance.
        /// </summary>
        public GoogleMap GoogleMap { get; internal set; }
        public Resources Resources { get; }

        /// <summary>
        /// Every journey marker and line is recorded in these two lists so that
        /// RemoveMapGraphicsOnMainThreadAsync can remove them all in one pass.
        /// </summary>
        public List<Marker> RenderedMarkers = new List<Marker>();
        public List<Polyline> RenderedLines = new List<Polyline>();

        /// <summary>
        /// Holds a list of stop points placed in the map.
        /// </summary>
        private List<Marker> _staticMapStops = new List<Marker>();

        /// <summary>
        /// Holds a list of stop points placed in the map when bus is selected.
        /// </summary>
        private List<Marker> _trafficLineMapStops = new List<Marker>();
        /// <summary>
        /// Quadtree used for filtering transport stops by map bounds.
        /// </summary>
        private PointQuadTree<StopPointQuadItem> _quadTree;

        /// <summary>
        /// Only attaches the style, click handler and info window adapter; the stop quadtree and
        /// camera handling are set up later in InitializeAsync.
        /// </summary>
        public TravelMapHolder(GoogleMap googleMap, Resources resources)
        {
            GoogleMap = googleMap;
            Resources = resources;

            GoogleMap.SetMapStyle(new MapStyleOptions(_jsonStyle));
            GoogleMap.MarkerClick += OnMarkerClicked;
            // The adapter gets the BusMarkers dictionary itself, not a snapshot, so buses added
            // later can be found by marker title when an info window opens.
            GoogleMap.SetInfoWindowAdapter(new CustomInfoWindowAdapter(BusMarkers));
            GoogleMap.UiSettings.MyLocationButtonEnabled = true;
            GoogleMap.UiSettings.MapToolbarEnabled = false;
        }

        /// <summary>
        /// Only markers whose Tag is a StopPointQuadItem, set in DrawMapStops and
        /// AddOrDrawStopPointCircleOnMainThread, open the stop card; for any other marker Handled
        /// is set to false so the map's default click behaviour runs.
        /// </summary>
        private void OnMarkerClicked(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            var obj = e.Marker.Tag;

            if (obj is StopPointQuadItem)
            {
                StopPointQuadItem tag = obj as StopPointQuadItem;

                // Point.X holds the longitude and Point.Y the latitude, because StopPointQuadItem
                // is always built as (longitude, latitude).
                JourneyPoint point = new JourneyPoint
                {
                    Id = tag.Id,
                    Name = tag.Name,
                    Type = JourneyPointType.Stop,
                    Latitude = tag.Point.Y,
                    Longitude = tag.Point.X
                };
                // Popping the whole stack first means the stop card replaces whatever card was
                // open instead of stacking on top of it.
                NavigationHelper.NavigationManager.PopAll();
                NavigationHelper.NavigationManager.Show(new StopPointInfoCardFragment(point));
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Order matters here: the quadtree must exist and be filled before
        /// CenterCameraOnCurrentPosition searches it, and the timer starts only after the camera
        /// has been placed.
        /// </summary>
        public async Task InitializeAsync()
        {
            GoogleMap.CameraChange += OnMapCameraChange;

            // The quadtree extent is widened by 0.01 degrees on each side of the configured stop
            // area, so stops lying exactly on its edge still fit; for example a minimum longitude
            // of 10.0 becomes 9.99.
            _quadTree = new PointQuadTree<StopPointQuadItem>(
                Constants.Instance.StopPointsMinLng - 0.01,
                Constants.Instance.StopPointsMaxLng + 0.01,
                Constants.Instance.StopPointsMinLat - 0.01,
                Constants.Instance.StopPointsMaxLat + 0.01);

            // If loading the stops fails, the error is reported and swallowed; initialisation goes
            // on with an empty quadtree, so the map works but shows no stop markers.
            try
            {
                await SetupQuadtree();
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(e.GetType(), "Could not get list of StopPoints", e);
            }


            await CenterCameraOnCurrentPosition();

            StartTimer();
        }

        /// <summary>
        /// Counts known stops in a square around the user. Where stops are sparse the camera fits
        /// the whole square; where they are dense it only pans and keeps the current zoom. Any
        /// exception, such as a failed location lookup, falls back to the configured default
        /// position and zoom.
        /// </summary>
        public async Task CenterCameraOnCurrentPosition()
        {
            try
            {
                Location loc = await LocationHelper.Instance.GetLocationAsync();
                string t = MainThread.IsMainThread ? GoogleMap.CameraPosition.Zoom.ToString() : "No Main";
                // Half the side of the search square in degrees; for example a
                // StopPointDensityDistance of 5 gives 0.05, so the square is 0.1 degrees wide and
                // tall.
                double dist = Portable.Constants.Instance.StopPointDensityDistance/100d;

                LatLngBounds bounds = new LatLngBounds(
                    new LatLng(loc.Latitude - dist, loc.Longitude - dist),
                    new LatLng(loc.Latitude + dist, loc.Longitude + dist));

                var points =
                    _quadTree.Search(
                        bounds.ToBounds()
                        );

                // With a threshold of 10, finding 4 stops fits the square with no padding, which
                // usually zooms out to show more stops; finding 12 just centres on the user.
                if (points.Count < Portable.Constants.Instance.StopPointDensityThreshold)
                    GoogleMap.MoveCameraOnMainThread(CameraUpdateFactory.NewLatLngBounds(bounds, 0));
                else
                    GoogleMap.MoveCameraOnMainThread(CameraUpdateFactory.NewLatLng(new LatLng(loc.Latitude, loc.Longitude)));

                // The my-location layer is switched on only after a location was obtained; the
                // fallback path leaves it as it was.
                MainThread.BeginInvokeOnMainThread(() => GoogleMap.MyLocationEnabled = true);
            }
            catch (Exception)
            {
                CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(
                    new LatLng(Constants.Instance.MapDefaultLatitude, Constants.Instance.MapDefaultLongitude),
                    Constants.Instance.MapDefaultZoom);

                GoogleMap.MoveCameraOnMainThread(cameraUpdate);
            }
        }

        /// <summary>
        /// Gets all the stop points from the API and fills in the quadtree with the necessary data.
        /// </summary>
        private async Task SetupQuadtree()
        {
            // One half-scale icon bitmap is built once and shared by every stop's MarkerOptions,
            // rather than one per stop.
            var icon = GetBitmapFromVectorDrawable(null, Resource.Drawable.startpoint, 0.5f);

            foreach (StopPointWithMapData point in await StopPointHelper.Instance.StopPointMapData())
            {
                // The options are kept and a Marker is only created when the stop comes into view;
                // the anchor's vertical value of -0.2 lies above the image, so the icon is drawn
                // just below the coordinate.
                var opts = new MarkerOptions()
                    .SetPosition(new LatLng(point.Latitude, point.Longitude))
                    .SetTitle(point.Name)
                    .Flat(true)
                    .Anchor(0.5f, -0.2f)
                    .InvokeZIndex(20f)
                    .SetIcon(icon);

                // Quadtree items take x as longitude and y as latitude, matching the ToBounds()
                // searches done with map bounds.
                var item = new StopPointQuadItem(point.Longitude, point.Latitude)
                {
                    Name = point.Name,
                    Priority = point.ChangePriority,
                    MarkerOptions = opts,
                    Id = point.Id
                };

                _quadTree.Add(item);
            }
        }

        /// <summary>
        /// Stores the zoom for the base class and redraws the stop layer for the region now
        /// visible.
        /// </summary>
        private void OnMapCameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            ZoomLevel = e.Position.Zoom;

            DrawMapStops(e.Position.Zoom, GoogleMap.Projection.VisibleRegion.LatLngBounds);
        }

        /// <summary>
        /// Draws the map stops according to zoom level.
        /// </summary>
        /// <param name="zoom"></param>
        /// <param name="bounds"></param>
        private void DrawMapStops(double zoom, LatLngBounds bounds)
        {
            // The old stop markers are cleared first. When RedrawMapStops is true the visible
            // region is searched again; when a route has turned it off, only the visibility of the
            // route's own stop circles is updated.
            this.ClearMapStops();

            if (RedrawMapStops)
            {
                var stopItems = _quadTree.Search(
                    bounds.ToBounds()
                    );

                foreach (StopPointQuadItem item in stopItems)
                {
                    StopPointQuadItem qItem = item;
                    // Only items that pass ShouldDraw for their priority and the current zoom get
                    // a marker.
                    if (ShouldDraw(qItem.Priority, zoom))
                    {
                        Marker marker = GoogleMap.AddMarker(qItem.MarkerOptions);
                        // The tag is what lets OnMarkerClicked recognise a stop and build its
                        // JourneyPoint.
                        marker.Tag = qItem;
                        _staticMapStops.Add(marker);
                    }
                }
            }
            else
            {
                CheckRenderedStopsVisibility();
            }
        }

        /// <summary>
        /// Checks the stop point visibility based on the current zoom level.
        /// </summary>
        private void CheckRenderedStopsVisibility()
        {
            // Runs on every camera change while a route is shown, so it overrides the drawMarker
            // visibility given in AddOrDrawStopPointCircleOnMainThread.
            foreach (Marker m in _trafficLineMapStops)
            {
                // The comparison is strict: with a threshold of 14, zoom 14 hides the circles and
                // zoom 14.5 shows them.
                m.Visible = GoogleMap.CameraPosition.Zoom > Portable.Constants.Instance.ShowStopPointZoomThreshold;
            }
        }

        /// <summary>
        /// Clears all stored stop points.
        /// </summary>
        private void ClearMapStops(bool preventRedrawing = false)
        {
            // Posted to the main thread because Google Maps markers may only be changed there.
            // Turning off RedrawMapStops happens in the same posted action, so later camera
            // changes take the visibility branch of DrawMapStops.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (Marker marker in _staticMapStops)
                {
                    marker.Remove();
                }

                _staticMapStops.Clear();

                if (preventRedrawing)
                    this.RedrawMapStops = false;
            });

        }


        /// <summary>
        /// Moves the arrow and circle of a bus to the datagram's position and points the arrow
        /// along its heading; Northing is used as latitude and Easting as longitude.
        /// </summary>
        protected override void AnimateBusMarker(JourneyDatagram datagram, IBusOnMap b, double delta)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The cast expects the BusOnMap created by CreateBusMarker.
                BusOnMap busMarker = b as BusOnMap;
                busMarker.Arrow.Rotation = (float)datagram.Heading;
                busMarker.Arrow.Position = new LatLng(datagram.Northing, datagram.Easting);
                busMarker.Line.Position = new LatLng(datagram.Northing, datagram.Easting);
            });
        }

        /// <summary>
        /// Adds a white-tinted stop marker whose top centre (anchor 0.5, 0) sits on the coordinate,
        /// at z-index 25 like the route's stop markers.
        /// </summary>
        protected override void DrawExtraStopPointSelectionMarker(Coordinate pos, string title)
        {
            LatLng temp = new LatLng(pos.Latitude, pos.Longitude);
            MarkerOptions opts = new MarkerOptions().SetPosition(temp).SetTitle(title);
            opts.Anchor(0.5f, 0f);
            opts.InvokeZIndex(25f);
            opts.SetIcon(GetBitmapFromVectorDrawable(Color.White, Resource.Drawable.stopmarker, 1f));

            Marker marker = GoogleMap.AddMarkerOnMainThread(opts);
            RenderedMarkers.Add(marker);
        }

        /// <summary>
        /// Uses the snippet as the label of a generated round icon; z-index 50 puts it above route
        /// stop markers (25) and origin and destination (40).
        /// </summary>
        protected override void DrawStopPointAreaOnMainThread(MapMarker mapMarker)
        {
            var opts = new MarkerOptions()
                .SetPosition(new LatLng(mapMarker.Position.Latitude, mapMarker.Position.Longitude));
            opts.Anchor(0.5f, 0.5f);
            opts.InvokeZIndex(50f);
            opts.SetIcon(DrawStopAreaIcon(mapMarker.Snippet));
            var marker = GoogleMap.AddMarkerOnMainThread(opts);
            RenderedMarkers.Add(marker);
        }

        /// <summary>
        /// Builds a 48-pixel square icon: a white disc of radius 24 that fills the bitmap, a black
        /// disc of radius 18 inside it, and the label in white, centred.
        /// </summary>
        private BitmapDescriptor DrawStopAreaIcon(string stopLabel)
        { 
            int iconSize = 48;

            var bitmap = Bitmap.CreateBitmap(iconSize, iconSize, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);

            var strokePaint = new Paint
            {
                Color = Color.Black,
                StrokeWidth = 5f
            };

            var wipeoutPaint = new Paint
            {
                Color = Color.White,
                TextSize = 28,
                TextAlign = Paint.Align.Center,
            };

            (int X, int Y) iconCenter = (bitmap.Width / 2, bitmap.Height / 2);
            
            // Neither paint sets a style, so Android's default fill style draws both circles as
            // solid discs.
            canvas.DrawCircle(iconCenter.X, iconCenter.Y, 24, wipeoutPaint);
            canvas.DrawCircle(iconCenter.X, iconCenter.Y, 18, strokePaint);

            // The text size shrinks by 4 for each character after the first: one character gives
            // 28, two give 24, three give 20; an empty label keeps 28 because the loop bound is
            // -1.
            for (int i=0; i<stopLabel.Length - 1; i++) 
            {
                wipeoutPaint.TextSize -= 4;
            }

            // Ascent is negative and Descent positive, so subtracting their half-sum from the
            // centre moves the baseline until the glyphs are centred vertically.
            int yPos = (int)((canvas.Height / 2) - ((wipeoutPaint.Descent() + wipeoutPaint.Ascent()) / 2)); 
            canvas.DrawText(stopLabel, iconCenter.X, yPos, wipeoutPaint);

            bitmap.Width = canvas.Width;
            bitmap.Height = canvas.Height;
            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }

        /// <summary>
        /// Each bus is made of two markers at the same spot: an arrow at z-index 70 rotated to the
        /// heading, and a line-sign circle at z-index 71 on top. Their styling is posted to the
        /// main thread after they are added.
        /// </summary>
        protected override IBusOnMap CreateBusMarker(RealtimeMapDataReceivedEventArgs eventArgs, double dlat, double dlon)
        {
            var opts1 = new MarkerOptions()
                .SetPosition(new LatLng(dlat, dlon));

            var arrow = GoogleMap.AddMarkerOnMainThread(opts1);

            MainThread.InvokeOnMainThreadAsync(() =>
            {
                arrow.SetAnchor(0.5f, 0.5f);
                arrow.ZIndex = 70;
                arrow.Rotation = (float)eventArgs.Datagram.Heading;
                arrow.SetIcon(BitmapDescriptorFactory.FromResource(
                    Resource.Drawable.arrow));
            });

            // The snippet holds either the scheduled time alone or the real-time value, then '#',
            // then the scheduled value; the info window adapter splits on that '#' to show both.
            string snippet = !eventArgs.HasRealTimeDepartureDeviation ? eventArgs.DepartureDateTime.ToLocalTimeFormat() : eventArgs.RealTimeDepartureDateTime.Value.ToLocalTimeFormat() + "#" + eventArgs.DepartureDateTime.ToLocalTimeFormat();

            // The circle's title is later looked up in BusMarkers by the info window adapter,
            // which decides whether it gets the bus layout or the generic one.
            var opts2 = new MarkerOptions()
                .SetPosition(new LatLng(dlat, dlon))
                .SetTitle(eventArgs.Datagram.Journey.ToString())
                .SetSnippet(snippet);

            var circle = GoogleMap.AddMarkerOnMainThread(opts2);

            MainThread.InvokeOnMainThreadAsync(() =>
            {
                circle.SetAnchor(0.5f, 0.5f);
                circle.ZIndex = 71;

                circle.SetIcon(GetBitmapFromVectorDrawable(eventArgs.LineInfo));
            });

            // Previous and Current both start as the first datagram, and Timestamp comes from the
            // adjusted UTC clock.
            var busOnMap = new BusOnMap()
            {
                Arrow = arrow,
                Line = circle,
                Current = eventArgs.Datagram,
                Previous = eventArgs.Datagram,
                Timestamp = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted,
                LineInfo = eventArgs.LineInfo
            };

            return busOnMap;
        }

        /// <summary>
        /// Renders the line-sign drawable at its intrinsic size. Lines that draw their number in a
        /// circle use the line's own colours and an optional shadow ring; other lines get a black
        /// sign with white text; a null line gives a null descriptor.
        /// </summary>
        private BitmapDescriptor GetBitmapFromVectorDrawable(Line line)
        {
            var vec = VectorDrawableCompat.Create(Resources, Resource.Drawable.linesign, Resources.NewTheme());
            var bitmap = Bitmap.CreateBitmap(vec.IntrinsicWidth, vec.IntrinsicHeight, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);

            // The comparison with true makes a null line fail this test; the next branch catches
            // the rest.
            if (line?.TrafficType.DrawLineNoInCircle == true)
            {
                var colors = line.GetLineBackgroundColorCode();
                Android.Graphics.ColorFilter PorterFilter = new PorterDuffColorFilter(Color.ParseColor(colors.FillColor), PorterDuff.Mode.SrcAtop);
                vec.SetColorFilter(PorterFilter);

                if (colors.ShadowColor != null)
                {
                    var vec2 = VectorDrawableCompat.Create(Resources, Resource.Drawable.linesign, Resources.NewTheme());
                    Android.Graphics.ColorFilter PorterFilter2 = new PorterDuffColorFilter(Color.ParseColor(colors.ShadowColor), PorterDuff.Mode.SrcAtop);
                    vec2.SetColorFilter(PorterFilter2);

                    // The shadow copy is drawn first at full size, so the fill sign drawn inside
                    // it leaves a coloured ring.
                    vec2.SetBounds(0, 0, canvas.Width, canvas.Height);
                    vec2.Draw(canvas);

                    // The 5-pixel inset on each side leaves the shadow showing as a ring; for a
                    // 60-pixel sign the fill covers the middle 50 pixels.
                    vec.SetBounds(5, 5, canvas.Width - 5, canvas.Height - 5);
                }
                else
                {
                    vec.SetBounds(0, 0, canvas.Width, canvas.Height);
                }
                vec.Draw(canvas);

                var paint = new Paint
                {
                    TextSize = 32,
                    TextAlign = Paint.Align.Center,
                    Color = Color.ParseColor(line.GetLineTextColorCode())

                };

                paint.SetTypeface(Android.Graphics.Typeface.DefaultBold);
                int xPos = canvas.Width / 2;
                // Same baseline centring as in DrawStopAreaIcon, so the line name is centred both
                // ways.
                int yPos = (int)((canvas.Height / 2) - ((paint.Descent() + paint.Ascent()) / 2));
                canvas.DrawText(line.Name, xPos, yPos, paint);
            }

            else if (line != null)
            {
                Android.Graphics.ColorFilter PorterFilter = new PorterDuffColorFilter(Color.Black, PorterDuff.Mode.SrcAtop);
                vec.SetColorFilter(PorterFilter);
                vec.SetBounds(0, 0, canvas.Width, canvas.Height);
                vec.Draw(canvas);

                var paint = new Paint
                {
                    TextSize = 32,
                    TextAlign = Paint.Align.Center,
                    Color = Color.White
                };

                Android.Graphics.Typeface customFont = Android.Graphics.Typeface.Create(
                    familyName: "RobotoCondensed",
                    style: Android.Graphics.TypefaceStyle.Bold
                );

                paint.SetTypeface(customFont);
                int xPos = canvas.Width / 2;
                int yPos = (int)((canvas.Height / 2) - ((paint.Descent() + paint.Ascent()) / 2));
                canvas.DrawText(line?.Name, xPos, yPos, paint);
            }

            var icon = BitmapDescriptorFactory.FromBitmap(bitmap);
            // For a null line the blank bitmap is thrown away and null is returned.
            return line != null ? icon : null;
        }

        /// <summary>
        /// Draws any vector resource at its intrinsic size times scale; a scale of 0.5 turns a
        /// 40×40 drawable into a 20×20 bitmap. The SrcAtop tint keeps the drawable's shape and
        /// alpha but replaces its colour.
        /// </summary>
        private BitmapDescriptor GetBitmapFromVectorDrawable(Color? color, int icon, float scale = 1f)
        {
            var vec = VectorDrawableCompat.Create(Resources, icon, Resources.NewTheme());
            var bitmap = Bitmap.CreateBitmap((int)(vec.IntrinsicWidth * scale), (int)(vec.IntrinsicHeight * scale), Bitmap.Config.Argb8888);

            var canvas = new Canvas(bitmap);
            if (color.HasValue)
            {
                Android.Graphics.ColorFilter PorterFilter = new PorterDuffColorFilter(color.Value, PorterDuff.Mode.SrcAtop);
                vec.SetColorFilter(PorterFilter);
            }

            vec.SetBounds(0, 0, canvas.Width, canvas.Height);
            vec.Draw(canvas);

            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }

        /// <summary>
        /// The destination uses the full-size endpoint icon, centred on the coordinate, at z-index
        /// 40, above route stops and below stop-area labels.
        /// </summary>
        protected override void AddDestinationOnMainThread(BaseMapHolder.MapMarker marker)
        {

            LatLng temp = new LatLng(marker.Position.Latitude, marker.Position.Longitude);
            var opts = new MarkerOptions().SetPosition(temp).SetTitle(marker.Title).SetSnippet(marker.Snippet);
            opts.Anchor(0.5f, 0.5f);
            opts.InvokeZIndex(40f);
            opts.SetIcon(GetBitmapFromVectorDrawable(null, Resource.Drawable.endpoint, 1f));

            var m = GoogleMap.AddMarkerOnMainThread(opts);
            RenderedMarkers.Add(m);
        }

        /// <summary>
        /// Projects both locations to screen pixels and returns the straight-line pixel distance;
        /// points at (0,0) and (3,4) give 5.
        /// </summary>
        protected override double ScreenDistance(Microsoft.Maui.Devices.Sensors.Location circleCoordinate, Microsoft.Maui.Devices.Sensors.Location previousCircle)
        {
            //https://stackoverflow.com/a/44814421
            Android.Graphics.Point p = GoogleMap.Projection.ToScreenLocation(new LatLng(circleCoordinate.Latitude, circleCoordinate.Longitude));
            Android.Graphics.Point p2 = GoogleMap.Projection.ToScreenLocation(new LatLng(previousCircle.Latitude, previousCircle.Longitude));

            return Math.Sqrt(Math.Pow(Math.Abs(p.X - p2.X), 2) + Math.Pow(Math.Abs(p.Y - p2.Y), 2));
        }

        /// <summary>
        /// When the line colours have a shadow, a marker 1.2 times larger in the shadow colour is
        /// added first so that a ring shows around the fill marker; both use z-index 25 and both
        /// are recorded for removal.
        /// </summary>
        protected override void AddMapStopMarkerOnMainThread(MapMarker marker)
        {
            LatLng temp = new LatLng(marker.Position.Latitude, marker.Position.Longitude);

            if (!string.IsNullOrEmpty(marker.Color.ShadowColor))
            {
                var opt = new MarkerOptions()
                    .SetPosition(temp);
                opt.Anchor(0.5f, 0.5f);
                opt.InvokeZIndex(25f);
                opt.SetIcon(GetBitmapFromVectorDrawable(Color.ParseColor(marker.Color.ShadowColor), Resource.Drawable.stopmarker, 1.2f));

                var mm = GoogleMap.AddMarkerOnMainThread(opt);
                RenderedMarkers.Add(mm);
            }

            var opts = new MarkerOptions().SetPosition(temp).SetTitle(marker.Title).SetSnippet(marker.Snippet);

            opts.Anchor(0.5f, 0.5f);
            opts.InvokeZIndex(25f);
            opts.SetIcon(GetBitmapFromVectorDrawable(Color.ParseColor(marker.Color.FillColor), Resource.Drawable.stopmarker));

            var m = GoogleMap.AddMarkerOnMainThread(opts);
            RenderedMarkers.Add(m);
        }

        /// <summary>
        /// Mirrors AddDestinationOnMainThread but with the startpoint icon.
        /// </summary>
        protected override void AddOriginationOnMainThread(MapMarker marker)
        {
            LatLng temp = new LatLng(marker.Position.Latitude, marker.Position.Longitude);
            var opts = new MarkerOptions().SetPosition(temp).SetTitle(marker.Title).SetSnippet(marker.Snippet);
            opts.Anchor(0.5f, 0.5f);
            opts.InvokeZIndex(40f);
            opts.SetIcon(GetBitmapFromVectorDrawable(null, Resource.Drawable.startpoint, 1f));

            var m = GoogleMap.AddMarkerOnMainThread(opts);
            RenderedMarkers.Add(m);
        }

        /// <summary>
        /// A shadowed, non-dotted route gets an 18-pixel shadow line added before the 14-pixel main
        /// line, leaving 2 pixels of shadow on each side. Dotted routes ignore the colours and are
        /// dim grey. An empty fill colour gives black, and one that fails to parse gives
        /// StandardFillColor.
        /// </summary>
        protected override async Task AddPolylineAsync(IList<Coordinate> path, LineColors color, bool dotted = false)
        {
            PolylineOptions options = new PolylineOptions();
            foreach (LatLng coord2d in from coord in path select new LatLng(coord.Latitude, coord.Longitude))
            {
                options.Add(coord2d);
            }

            if (!string.IsNullOrEmpty(color.ShadowColor) && !dotted)
            {

                // The shadow reuses the points already converted for the main line.
                PolylineOptions pc = new PolylineOptions().Add(options.Points.ToArray());
                pc.InvokeColor((int)Color.ParseColor(color.ShadowColor));
                pc.InvokeWidth(18f);
                Polyline backgroundPolyline = await GoogleMap.AddPolylineOnMainThreadAsync(pc);
                RenderedLines.Add(backgroundPolyline);
            }

            options.InvokeWidth(14f);

            if (dotted)
            {
                options.InvokeColor((int)Color.DimGray);

                List<PatternItem> pattern = new List<PatternItem>();
                pattern.Add(new Dot());
                // The pattern repeats a dot and a 16-pixel gap.
                pattern.Add(new Android.Gms.Maps.Model.Gap(16));
                options.InvokePattern(pattern);
            }
            else
            {
                if (string.IsNullOrEmpty(color.FillColor))
                {
                    options.InvokeColor((int)Color.Black);
                }
                else
                {
                    try
                    {
                        options.InvokeColor((int)Color.ParseColor(color.FillColor));
                    }
                    catch (ArgumentException)
                    {
                        // Color.ParseColor throws ArgumentException for strings it cannot read, so
                        // such values fall back to the app's standard colour here.
                        options.InvokeColor((int)Color.ParseColor(Constants.Instance.StandardFillColor));
                    }
                }
            }
            Polyline line = await GoogleMap.AddPolylineOnMainThreadAsync(options);
            RenderedLines.Add(line);

            // Drawing any route removes the general stop markers and turns off RedrawMapStops, so
            // the stop layer stays hidden until RemoveMapGraphicsOnMainThreadAsync turns it back
            // on.
            this.ClearMapStops(true);
        }

        /// <summary>
        /// Centers and fits the camera according to the bounds and padding provided.
        /// </summary>
        /// <param name="bounds"></param>
        protected override void FitCamera(List<Coordinate> bounds, float? zoomLevel = null, bool keepCurrentZoom = false)
        {

            // Precedence is an explicit zoom first, then keeping the current zoom, then fitting
            // the bounds. After any of these, a scroll moves the result into the part of the map
            // not covered by the bottom sheet or status bar.
            try
            {
                LatLngBounds.Builder builder = new LatLngBounds.Builder();
                // Stored before any early return, so the base class keeps the latest journey
                // bounds even when the camera isn't moved.
                BoundsOfLatestDrawnJourney = bounds;

                foreach (Coordinate coord2d in bounds)
                {
                    builder.Include(new LatLng(coord2d.Latitude, coord2d.Longitude));
                }

                var latLngBounds = builder.Build();

                var mapFragment = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.FindViewById<MapView>(Resource.Id.mapView);

                // Without a MapView in the current activity the camera is left where it is.
                if (mapFragment == null) return;
                var mapHeight = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.FindViewById<MapView>(Resource.Id.mapView).Height;
                // mapBase is the part of the screen height the map does not use. sheetClosedHeight
                // is how much of the sheet's default open height covers the map, and uncoveredMapHeight is
                // the map height left over after the sheet and status bar.
                var mapBase = Resources.DisplayMetrics.HeightPixels - mapHeight;
                // Example: screen 2000 and map 1800 give a mapBase of 200; an open height of 900
                // gives a sheetClosedHeight of 700; a status bar of 60 leaves 1800 - 700 - 60 =
                // 1040 uncovered pixels.
                var sheetClosedHeight = Configurations.DefaultOpenHeigth - mapBase;
                var uncoveredMapHeight = mapHeight - sheetClosedHeight - Configurations.StatusBarHeight;
                // The distance between the bounds' north-east and south-west corners, rounded to
                // an integer, feeds the padding calculation.
                int distanceBetweenPoints = Convert.ToInt32(DistanceBetweenPoints(
                    latLngBounds.Northeast.Latitude, latLngBounds.Northeast.Longitude,
                    latLngBounds.Southwest.Latitude, latLngBounds.Southwest.Longitude));

                CameraUpdate cam;

                if (zoomLevel.HasValue)
                {
                    cam = CameraUpdateFactory.NewLatLngZoom(latLngBounds.Center, zoomLevel.Value);
                }
                else
                {
                    if (keepCurrentZoom)
                        cam = CameraUpdateFactory.NewLatLngZoom(latLngBounds.Center, GoogleMap.CameraPosition.Zoom);
                    else
                        cam = CameraUpdateFactory.NewLatLngBounds(latLngBounds, Configurations.DeviceWidth, uncoveredMapHeight, CalculateCameraFitPadding(distanceBetweenPoints, Configurations.DeviceWidth, uncoveredMapHeight));
                }

                // With the numbers above, 900 - 520 - 60 = 320 pixels of scroll puts the fitted
                // centre 320 pixels higher on screen, at 580, the middle of the uncovered band
                // between 60 and 1100.
                CameraUpdate centerDeviceToScreen = CameraUpdateFactory.ScrollBy(0, (float)((mapHeight / 2) - (uncoveredMapHeight / 2) - Configurations.StatusBarHeight));

                var args = new[] { mapHeight, mapBase, sheetClosedHeight, uncoveredMapHeight, distanceBetweenPoints };

                try
                {
                    // Both moves are made in this order: fit first, then shift.
                    GoogleMap.MoveCameraOnMainThread(cam, args);
                    GoogleMap.MoveCameraOnMainThread(centerDeviceToScreen, args);
                }
                catch (ObjectDisposedException) { }
                catch (Exception e)
                {
                    AnalyticsHelper.Instance.SendException(typeof(TravelMapHolder), "Unknown error occured when moving map", e);
                }

                // Read in a posted action on the main thread, which is where CameraPosition has to
                // be read.
                MainThread.BeginInvokeOnMainThread(() => _latestRenderedZoomLevel = GoogleMap.CameraPosition.Zoom);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Everything the journey drew is removed in one main-thread pass: route stop circles,
        /// markers, lines and bus markers. Stored realtime data and the lists are then reset, and
        /// the general stop layer is turned back on and redrawn for the current view.
        /// </summary>
        public override async Task RemoveMapGraphicsOnMainThreadAsync()
        {
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                this.BoundsOfLatestDrawnJourney = null;

                foreach (Marker m in _trafficLineMapStops)
                {
                    m.Remove();
                }

                foreach (Marker marker in RenderedMarkers)
                {
                    marker.Remove();
                }

                foreach (Polyline line in RenderedLines)
                {
                    line.Remove();
                }

                foreach (IBusOnMap marker in BusMarkers.Values)
                {
                    // Entries in BusMarkers may hold null values; they are skipped here.
                    if (marker == null) continue;

                    marker.Remove();
                }

                RealtimeMapHelper.Instance.RemoveStoredData();
                RenderedMarkers.Clear();
                RenderedLines.Clear();
                BusMarkers.Clear();
                RedrawMapStops = true;

                // Runs after RedrawMapStops is set to true, so this call searches the quadtree
                // instead of only toggling visibility.
                DrawMapStops(GoogleMap.CameraPosition.Zoom, GoogleMap.Projection.VisibleRegion.LatLngBounds);
            });
        }

        /// <summary>
        /// Each route stop circle is recorded in _trafficLineMapStops for zoom visibility and in
        /// RenderedMarkers for removal. Its priority-1 tag lets a click open the stop card, and
        /// drawMarker sets its first visibility.
        /// </summary>
        protected override void AddOrDrawStopPointCircleOnMainThread(BaseMapHolder.MapMarker mapMarker, bool drawMarker)
        {
            var opts = new MarkerOptions()
                .SetPosition(new LatLng(mapMarker.Position.Latitude, mapMarker.Position.Longitude));
            opts.Anchor(0.5f, 0.5f);
            opts.SetIcon(CreateStopPointCircleIcon(mapMarker.Color, mapMarker.Focused));

            var marker = GoogleMap.AddMarkerOnMainThread(opts);
            _trafficLineMapStops.Add(marker);
            RenderedMarkers.Add(marker);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                StopPointQuadItem item = new StopPointQuadItem(mapMarker.Position.Longitude, mapMarker.Position.Latitude)
                {
                    Name = mapMarker.Title,
                    Priority = 1,
                    MarkerOptions = opts,
                    Id = mapMarker.JourneyPointId
                };

                marker.Tag = item;
                marker.Visible = drawMarker;
            });
        }

        /// <summary>
        /// Draws on a 48-pixel bitmap: an optional shadow disc of radius 28, a disc of radius 24 in
        /// the fill colour, and a centre dot of radius 12 that is black when the marker is focused
        /// and white otherwise.
        /// </summary>
        private BitmapDescriptor CreateStopPointCircleIcon(LineColors lineColor, bool focusedMarker)
        {
            int iconSize = 48;

            var bitmap = Bitmap.CreateBitmap(iconSize, iconSize, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);

            int strokeSize = 5;

            var fillPaint = new Paint
            {
                Color = Color.ParseColor(lineColor.FillColor),
                StrokeWidth = strokeSize
            };

            var wipeoutPaint = new Paint
            {
                Color = focusedMarker ? Color.Black : Color.White,
                TextSize = 28,
                TextAlign = Paint.Align.Center,
            };
            

            (int X, int Y) iconCenter = (bitmap.Width / 2, bitmap.Height / 2);

            if (lineColor.ShadowColor != null) 
            {
                canvas.DrawCircle(iconCenter.X, iconCenter.Y, 28, new Paint { Color = Color.ParseColor(lineColor.ShadowColor) });
            }

            canvas.DrawCircle(iconCenter.X, iconCenter.Y, 24, fillPaint);

            canvas.DrawCircle(iconCenter.X, iconCenter.Y, 12, wipeoutPaint);

            bitmap.Width = canvas.Width;
            bitmap.Height = canvas.Height;
            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }

        /// <summary>
        /// Pairs the arrow and circle markers of one bus with its last two datagrams and line info;
        /// Remove takes both markers off the map.
        /// </summary>
        internal class BusOnMap : IBusOnMap
        {
            public Marker Arrow { get; set; }

            public Marker Line { get; set; }

            public DateTime Timestamp { get; set; }

            public JourneyDatagram Previous { get; set; }

            public JourneyDatagram Current { get; set; }

            public Line LineInfo { get; set; }

            public void Remove()
            {
                Arrow.Remove();
                Line.Remove();
            }
        }

        /// <summary>
        /// GetInfoWindow returns null, so the map keeps its default window frame and
        /// GetInfoContents supplies the inside. Markers whose title is found in the bus dictionary
        /// get the bus layout; all others get the generic title and snippet layout.
        /// </summary>
        class CustomInfoWindowAdapter : Java.Lang.Object, GoogleMap.IInfoWindowAdapter
        {
            private IDictionary<string, IBusOnMap> _busMarkers;
            private Android.Views.View _mapContents;

            public CustomInfoWindowAdapter(IDictionary<string, IBusOnMap> busMarkers)
            {
                _busMarkers = busMarkers;
            }

            public Android.Views.View GetInfoContents(Marker marker)
            {
                // An untitled marker returns null, so the map shows its default contents.
                if (marker.Title == null) return null;
                Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.OnWindowFocusChanged(false);

                if (!_busMarkers.TryGetValue(marker.Title, out IBusOnMap trafficMarker))
                {
                    _mapContents = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.map_marker, null);

                    _mapContents.FindViewById<TextView>(Resource.Id.title).Text = marker.Title;
                    string snippet = marker.Snippet;
                    TextView snippetTextView1 = _mapContents.FindViewById<TextView>(Resource.Id.snippet);
                    TextView snippetTextView2 = _mapContents.FindViewById<TextView>(Resource.Id.snippet2);

                    if (snippet != null)
                    {
                        // Only a '#' after the first character splits the snippet; for example
                        // "A#B" fills both lines with "A" and "B", while a leading '#' falls to
                        // the single-line branch.
                        if (snippet.IndexOf("#") > 0)
                        {
                            string snippet1 = marker.Snippet.Substring(0, marker.Snippet.IndexOf("#"));
                            string snippet2 = marker.Snippet.Substring(marker.Snippet.IndexOf("#") + 1);

                            snippetTextView1.Text = snippet1;
                            snippetTextView2.Text = snippet2;
                        }
                        else
                        {
                            snippetTextView1.Text = snippet;
                            snippetTextView2.Visibility = global::Android.Views.ViewStates.Gone;
                        }
                    }
                    else
                    {
                        snippetTextView1.Visibility = global::Android.Views.ViewStates.Gone;
                        snippetTextView2.Visibility = global::Android.Views.ViewStates.Gone;
                    }

                    return _mapContents;
                }

                // A key that is present but maps to null also returns null and leaves the default
                // contents.
                if (trafficMarker == null) return null;

                _mapContents = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.LayoutInflater.Inflate(Resource.Layout.bus_info_window, null);

                Portable.Business.Entities.Line line = trafficMarker.LineInfo;
                // The first part is the time to show; a second part, when present, is shown as the
                // previous time, following the snippet format built in CreateBusMarker.
                var snippetParts = marker.Snippet.Split('#');

                if (line != null)
                {
                    AddLineNoText(line, _mapContents);

                    _mapContents.FindViewById<ImageView>(Resource.Id.imgTransportType).SetImageResource(line.TrafficType.GetTrafficTypeDrawableId());
                    _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContentTime).Text = snippetParts[0];

                    if (snippetParts.Length > 1)
                    {
                        _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContentTimePrevious).Visibility = ViewStates.Visible;
                        _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContentTimePrevious).Text = snippetParts[1];
                    }
                    _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContentTowards).Text = Strings.towards;

                    // A destination such as "A via B" shows "A" as the main text and "B" in the
                    // expanding group; without " via " the whole text is used.
                    if (line.Towards.Contains(" via "))
                    {
                        string[] directionSplit = line.Towards.Split(" via ", StringSplitOptions.RemoveEmptyEntries);
                        _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContent).Text = directionSplit[0];
                        _mapContents.FindViewById<LinearLayout>(Resource.Id.expandingViewGroup).Visibility = ViewStates.Visible;
                        _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContent2).Text = directionSplit[1];
                    }
                    else
                    {
                        _mapContents.FindViewById<TextView>(Resource.Id.txtMessageContent).Text = line.Towards;
                    }

                }

                return _mapContents;
            }

            public Android.Views.View GetInfoWindow(Marker marker)
            {
                return null;
            }

            /// <summary>
            /// Shows the line number box, hidden for walking legs, with the line's background and
            /// text colours; lines that draw their number in a circle get a round background filled
            /// and stroked in the box colour.
            /// </summary>
            private void AddLineNoText(Line line, Android.Views.View view)
            {
                if (line != null)
                {
                    TextView lineNoText = view.FindViewById<TextView>(Resource.Id.lineNoView);
                    if (line.TrafficType.IsWalk)
                    {
                        lineNoText.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        lineNoText.Visibility = ViewStates.Visible;
                    }

                    TextViewCompat.SetTextAppearance(lineNoText, Resource.Style.BusInfoTextStyle_Regular);

                    lineNoText.SetPadding(ImageOperations.ConvertPixelsToDp(60f, Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Resources), 0, ImageOperations.ConvertPixelsToDp(60f, Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Resources), 0);
                    lineNoText.Text = RouteLinkExtensions.GetLineNoText(line);
                    string boxColor = line.GetLineBackgroundColorCode().FillColor;
                    lineNoText.SetBackgroundColor(Color.ParseColor(boxColor));

                    var textColor = line.GetLineTextColorCode();
                    lineNoText.SetTextColor(Color.ParseColor(textColor));

                    // The circle background is only applied when the box colour string is not
                    // empty.
                    if (line.TrafficType.DrawLineNoInCircle && boxColor != string.Empty)
                    {
                        lineNoText.SetBackgroundResource(Resource.Drawable.linesign_circle);
                        // The cast expects linesign_circle to be a GradientDrawable, since it is
                        // recoloured in code here.
                        Android.Graphics.Drawables.GradientDrawable backgroundGradient = (Android.Graphics.Drawables.GradientDrawable)lineNoText.Background.Current;
                        backgroundGradient.SetColor((int)Color.ParseColor(boxColor));
                        backgroundGradient.SetStroke(ImageOperations.ConvertPixelsToDp(10f, Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.Resources), Color.ParseColor(boxColor));
                    }

                }
            }
        }

        /// <summary>
        /// Subclasses Java.Lang.Object so it can be stored in Marker.Tag. Point holds longitude as
        /// X and latitude as Y, and the quadtree indexes items by it.
        /// </summary>
        private class StopPointQuadItem : Java.Lang.Object, IItem
        {
            public StopPointQuadItem(double x, double y)
            {
                Point = new Point(x, y);
            }

            public int Priority { get; internal set; }

            public MarkerOptions MarkerOptions { get; internal set; }

            public Point Point { get; }
            public int Id { get; internal set; }
            public string Name { get; internal set; }
        }
    }
}
