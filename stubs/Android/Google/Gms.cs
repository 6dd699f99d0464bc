// Stand-in for Google Play services (Android.Gms.Common, .Tasks, .Maps, .Maps.Model): availability as the host sets it, tasks with listeners, and a map that keeps its markers, lines and camera.
using Android.Content;
using Android.Graphics;
using Android.Stub;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
    }

    /// <summary>
    /// Play services' availability: the host's <see cref="Device.PlayServicesStatus"/>.
    /// </summary>
    public sealed class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context? context) => Device.PlayServicesStatus;

        public bool IsUserResolvableError(int errorCode) => errorCode is ConnectionResult.ServiceMissing or ConnectionResult.ServiceVersionUpdateRequired or ConnectionResult.ServiceDisabled;

        public string GetErrorString(int errorCode) => errorCode switch
        {
            ConnectionResult.Success => "SUCCESS",
            ConnectionResult.ServiceMissing => "SERVICE_MISSING",
            ConnectionResult.ServiceVersionUpdateRequired => "SERVICE_VERSION_UPDATE_REQUIRED",
            ConnectionResult.ServiceDisabled => "SERVICE_DISABLED",
            _ => "UNKNOWN_ERROR_CODE(" + errorCode + ")",
        };
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object? result);
    }

    public interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }

    /// <summary>
    /// A Play services task: completes once with a result or an exception; listeners run on the
    /// UI thread, at once when added after completion.
    /// </summary>
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsComplete { get; }

        public abstract bool IsSuccessful { get; }

        public abstract Java.Lang.Object? Result { get; }

        public abstract Java.Lang.Exception? Exception { get; }

        public abstract Task AddOnSuccessListener(IOnSuccessListener listener);

        public abstract Task AddOnFailureListener(IOnFailureListener listener);
    }

    /// <summary>
    /// A task completed by the stand-in's own code.
    /// </summary>
    internal sealed class CompletedTask : Task
    {
        private readonly Java.Lang.Object? _result;
        private readonly Java.Lang.Exception? _exception;

        public CompletedTask(Java.Lang.Object? result, Java.Lang.Exception? exception = null)
        {
            _result = result;
            _exception = exception;
        }

        public override bool IsComplete => true;

        public override bool IsSuccessful => _exception == null;

        public override Java.Lang.Object? Result => _result;

        public override Java.Lang.Exception? Exception => _exception;

        public override Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            if (_exception == null) Android.OS.Looper.MainLooper.Enqueue(() => listener.OnSuccess(_result), 0, null);
            return this;
        }

        public override Task AddOnFailureListener(IOnFailureListener listener)
        {
            if (_exception != null) Android.OS.Looper.MainLooper.Enqueue(() => listener.OnFailure(_exception), 0, null);
            return this;
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// The latitude and longitude are stored as given; Play services clamps latitude to -90..90
        /// and wraps longitude into -180..180.
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>
        /// Gives "lat,lng" rounded to five decimals, e.g. "12.5,-3.25"; Play services gives
        /// "lat/lng: (12.5,-3.25)" with full precision.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"{Latitude:0.#####},{Longitude:0.#####}");
    }

    public class LatLngBounds : Java.Lang.Object
    {
        /// <summary>
        /// There is no check here that the southwest latitude is not above the northeast one; Play
        /// services throws IllegalArgumentException in that case.
        /// </summary>
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }

        public LatLng Northeast { get; }

        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

        /// <summary>
        /// A plain min/max box test: bounds that cross the 180th meridian (southwest longitude
        /// above northeast) contain no point here, while Play services wraps around.
        /// </summary>
        public bool Contains(LatLng point) => point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;

        public class Builder : Java.Lang.Object
        {
            private readonly List<LatLng> _points = new List<LatLng>();

            public Builder Include(LatLng point)
            {
                _points.Add(point);
                return this;
            }

            public LatLngBounds Build()
            {
                if (_points.Count == 0) throw new Java.Lang.IllegalStateException("no included points");
                // The box is the plain minimum and maximum of the included points; Play services
                // can choose a longitude span that crosses the 180th meridian when that is
                // narrower.
                return new LatLngBounds(
                    new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)),
                    new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
            }
        }
    }

    public class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(string description)
        {
            Description = description;
        }

        internal string Description { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap? image) => new BitmapDescriptor(image == null ? "bitmap" : $"bitmap {image.Width}x{image.Height}");

        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(Android.Content.Res.ResourceTable.Lookup(resourceId)?.Name ?? resourceId.ToString());
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng? Position { get; private set; }

        public string? Title { get; private set; }

        public string? Snippet { get; private set; }

        public BitmapDescriptor? Icon { get; private set; }

        public float ZIndex { get; private set; }

        public bool Visible { get; private set; } = true;

        public MarkerOptions SetPosition(LatLng position)
        {
            Position = position;
            return this;
        }

        public MarkerOptions SetTitle(string? title)
        {
            Title = title;
            return this;
        }

        public MarkerOptions SetSnippet(string? snippet)
        {
            Snippet = snippet;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor? icon)
        {
            Icon = icon;
            return this;
        }

        /// <summary>
        /// The anchor is dropped; Play services stores it and places the marker's icon by it.
        /// </summary>
        public MarkerOptions Anchor(float u, float v) => this;

        public MarkerOptions InvokeZIndex(float zIndex)
        {
            ZIndex = zIndex;
            return this;
        }

        /// <summary>
        /// The flat flag is dropped; Play services stores it and draws such markers flat on the
        /// map.
        /// </summary>
        public MarkerOptions Flat(bool flat) => this;
    }

    /// <summary>
    /// A marker on the map; removing it takes it off.
    /// </summary>
    public class Marker : Java.Lang.Object
    {
        private readonly Android.Gms.Maps.GoogleMap _map;

        internal Marker(Android.Gms.Maps.GoogleMap map, MarkerOptions options)
        {
            _map = map;
            Position = options.Position ?? new LatLng(0, 0);
            Title = options.Title;
            Snippet = options.Snippet;
            Icon = options.Icon;
            ZIndex = options.ZIndex;
            Visible = options.Visible;
            Id = "m" + map.NextId();
        }

        public string Id { get; }

        public LatLng Position { get; set; }

        public string? Title { get; set; }

        public string? Snippet { get; set; }

        public Java.Lang.Object? Tag { get; set; }

        public bool Visible { get; set; }

        public float ZIndex { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Rotation { get; set; }

        public BitmapDescriptor? Icon { get; private set; }

        public bool IsInfoWindowShown { get; private set; }

        public void SetIcon(BitmapDescriptor? icon) => Icon = icon;

        /// <summary>
        /// Does nothing in this stub; Play services moves the point of the icon that sits on the
        /// marker's position.
        /// </summary>
        public void SetAnchor(float anchorU, float anchorV)
        {
        }

        public void ShowInfoWindow() => IsInfoWindowShown = true;

        public void Remove() => _map.RemoveMarker(this);
    }

    public abstract class PatternItem : Java.Lang.Object
    {
    }

    public class Dot : PatternItem
    {
    }

    public class Gap : PatternItem
    {
        public Gap(float length)
        {
            Length = length;
        }

        public float Length { get; }
    }

    public class Dash : PatternItem
    {
        public Dash(float length)
        {
            Length = length;
        }

        public float Length { get; }
    }

    public class PolylineOptions : Java.Lang.Object
    {
        public IList<LatLng> Points { get; } = new List<LatLng>();

        public int Color { get; private set; } = unchecked((int)0xFF000000);

        public float Width { get; private set; } = 10f;

        public IList<PatternItem>? Pattern { get; private set; }

        public float ZIndex { get; private set; }

        public PolylineOptions Add(LatLng point)
        {
            Points.Add(point);
            return this;
        }

        public PolylineOptions Add(params LatLng[] points)
        {
            foreach (var point in points) Points.Add(point);
            return this;
        }

        public PolylineOptions InvokeColor(int color)
        {
            Color = color;
            return this;
        }

        public PolylineOptions InvokeWidth(float width)
        {
            Width = width;
            return this;
        }

        public PolylineOptions InvokePattern(IList<PatternItem>? pattern)
        {
            Pattern = pattern;
            return this;
        }

        public PolylineOptions InvokeZIndex(float zIndex)
        {
            ZIndex = zIndex;
            return this;
        }
    }

    public class Polyline : Java.Lang.Object
    {
        private readonly Android.Gms.Maps.GoogleMap _map;

        internal Polyline(Android.Gms.Maps.GoogleMap map, PolylineOptions options)
        {
            _map = map;
            Points = options.Points.ToList();
            Color = options.Color;
            Width = options.Width;
            Pattern = options.Pattern;
            Id = "pl" + map.NextId();
        }

        public string Id { get; }

        public IList<LatLng> Points { get; set; }

        public int Color { get; set; }

        public float Width { get; set; }

        public IList<PatternItem>? Pattern { get; set; }

        public Java.Lang.Object? Tag { get; set; }

        public bool Visible { get; set; } = true;

        public void Remove() => _map.RemovePolyline(this);
    }

    public class MapStyleOptions : Java.Lang.Object
    {
        public MapStyleOptions(string? json)
        {
            Json = json;
        }

        public string? Json { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing)
        {
            Target = target;
            Zoom = zoom;
            Tilt = tilt;
            Bearing = bearing;
        }

        public LatLng Target { get; }

        public float Zoom { get; }

        public float Tilt { get; }

        public float Bearing { get; }
    }

    public class VisibleRegion : Java.Lang.Object
    {
        internal VisibleRegion(LatLngBounds bounds)
        {
            LatLngBounds = bounds;
        }

        public LatLngBounds LatLngBounds { get; }
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    /// <summary>
    /// A change to the camera: applied to the map's camera.
    /// </summary>
    public class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(Func<GoogleMap, CameraPosition> apply)
        {
            Apply = apply;
        }

        internal Func<GoogleMap, CameraPosition> Apply { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(m => new CameraPosition(latLng, m.CameraPosition.Zoom, 0, 0));

        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(m => new CameraPosition(latLng, zoom, 0, 0));

        /// <summary>
        /// The area is the fixed 1080x1600 screen, not the laid-out size of the map view as in Play
        /// services, which throws when the map has no size yet.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => NewLatLngBounds(bounds, GoogleMap.ScreenWidth, GoogleMap.ScreenHeight, padding);

        /// <summary>
        /// The camera that shows the bounds in a width x height area less the padding.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding)
        {
            return new CameraUpdate(m =>
            {
                var w = Math.Max(1, width - 2 * padding);
                var h = Math.Max(1, height - 2 * padding);
                var dx = Math.Abs(GoogleMap.X(bounds.Northeast.Longitude) - GoogleMap.X(bounds.Southwest.Longitude));
                var dy = Math.Abs(GoogleMap.Y(bounds.Northeast.Latitude) - GoogleMap.Y(bounds.Southwest.Latitude));
                var zoomX = dx <= 0 ? 21 : Math.Log2(w / (256 * dx));
                var zoomY = dy <= 0 ? 21 : Math.Log2(h / (256 * dy));
                return new CameraPosition(bounds.Center, (float)Math.Clamp(Math.Min(zoomX, zoomY), 2, 21), 0, 0);
            });
        }

        public static CameraUpdate ScrollBy(float xPixel, float yPixel) => new CameraUpdate(m =>
        {
            var center = m.Projection.ToScreenLocation(m.CameraPosition.Target);
            var target = m.Projection.FromScreenLocation(new Point(center.X + (int)xPixel, center.Y + (int)yPixel));
            return new CameraPosition(target, m.CameraPosition.Zoom, 0, 0);
        });
    }

    /// <summary>
    /// Web-Mercator projection of the map's camera on its screen area.
    /// </summary>
    public class Projection : Java.Lang.Object
    {
        private readonly GoogleMap _map;

        internal Projection(GoogleMap map)
        {
            _map = map;
        }

        private double Scale => 256 * Math.Pow(2, _map.CameraPosition.Zoom);

        public Point ToScreenLocation(LatLng location)
        {
            var target = _map.CameraPosition.Target;
            var x = (GoogleMap.X(location.Longitude) - GoogleMap.X(target.Longitude)) * Scale + GoogleMap.ScreenWidth / 2.0;
            var y = (GoogleMap.Y(location.Latitude) - GoogleMap.Y(target.Latitude)) * Scale + GoogleMap.ScreenHeight / 2.0;
            return new Point((int)Math.Round(x), (int)Math.Round(y));
        }

        public LatLng FromScreenLocation(Point point)
        {
            var target = _map.CameraPosition.Target;
            var x = GoogleMap.X(target.Longitude) + (point.X - GoogleMap.ScreenWidth / 2.0) / Scale;
            var y = GoogleMap.Y(target.Latitude) + (point.Y - GoogleMap.ScreenHeight / 2.0) / Scale;
            return new LatLng(GoogleMap.Latitude(y), x * 360 - 180);
        }

        public VisibleRegion VisibleRegion => new VisibleRegion(new LatLngBounds(
            FromScreenLocation(new Point(0, GoogleMap.ScreenHeight)),
            FromScreenLocation(new Point(GoogleMap.ScreenWidth, 0))));
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool MyLocationButtonEnabled { get; set; } = true;

        public bool MapToolbarEnabled { get; set; } = true;
    }

    /// <summary>
    /// The map: its markers, lines and camera. A camera move raises CameraChange on the UI
    /// thread; the host taps a marker with <see cref="ClickMarker"/>.
    /// </summary>
    public class GoogleMap : Java.Lang.Object
    {
        internal const int ScreenWidth = 1080;
        internal const int ScreenHeight = 1600;
        private int _ids;
        private IInfoWindowAdapter? _infoWindowAdapter;

        internal GoogleMap()
        {
            Projection = new Projection(this);
        }

        public List<Marker> Markers { get; } = new List<Marker>();

        public List<Polyline> Polylines { get; } = new List<Polyline>();

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(59.8586, 17.6389), 12f, 0, 0);

        public Projection Projection { get; }

        public UiSettings UiSettings { get; } = new UiSettings();

        public bool MyLocationEnabled { get; set; }

        public MapStyleOptions? MapStyle { get; private set; }

        /// <summary>
        /// The info window the adapter made for the marker tapped last.
        /// </summary>
        public View? InfoWindow { get; private set; }

        public event EventHandler<MarkerClickEventArgs>? MarkerClick;

        public event EventHandler<CameraChangeEventArgs>? CameraChange;

        internal int NextId() => _ids++;

        internal static double X(double longitude) => (longitude + 180) / 360;

        internal static double Y(double latitude)
        {
            var sin = Math.Sin(Math.Clamp(latitude, -85, 85) * Math.PI / 180);
            return 0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI);
        }

        internal static double Latitude(double y) => 90 - 360 * Math.Atan(Math.Exp((y - 0.5) * 2 * Math.PI)) / Math.PI;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            Markers.Add(marker);
            return marker;
        }

        public Polyline AddPolyline(PolylineOptions options)
        {
            var polyline = new Polyline(this, options);
            Polylines.Add(polyline);
            return polyline;
        }

        internal void RemoveMarker(Marker marker) => Markers.Remove(marker);

        internal void RemovePolyline(Polyline polyline) => Polylines.Remove(polyline);

        public void Clear()
        {
            Markers.Clear();
            Polylines.Clear();
        }

        public void MoveCamera(CameraUpdate update)
        {
            CameraPosition = update.Apply(this);
            var position = CameraPosition;
            Android.OS.Looper.MainLooper.Enqueue(() => CameraChange?.Invoke(this, new CameraChangeEventArgs(position)), 0, this);
        }

        /// <summary>
        /// Always gives true and never reads the JSON; Play services parses the style and gives
        /// false when parsing fails.
        /// </summary>
        public bool SetMapStyle(MapStyleOptions? style)
        {
            MapStyle = style;
            return true;
        }

        public void SetInfoWindowAdapter(IInfoWindowAdapter? adapter) => _infoWindowAdapter = adapter;

        /// <summary>
        /// A tap on a marker: the click handlers run; unless one handles it, the info window
        /// opens (made by the adapter) and the camera centres on the marker.
        /// </summary>
        public void ClickMarker(Marker marker)
        {
            var args = new MarkerClickEventArgs(false, marker);
            MarkerClick?.Invoke(this, args);
            if (args.Handled) return;
            marker.ShowInfoWindow();
            InfoWindow = _infoWindowAdapter?.GetInfoWindow(marker) ?? _infoWindowAdapter?.GetInfoContents(marker);
            MoveCamera(CameraUpdateFactory.NewLatLng(marker.Position));
        }

        public interface IInfoWindowAdapter
        {
            View? GetInfoContents(Marker marker);

            View? GetInfoWindow(Marker marker);
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker)
            {
                Handled = handled;
                Marker = marker;
            }

            public bool Handled { get; set; }

            public Marker Marker { get; }
        }

        public class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition position)
            {
                Position = position;
            }

            public CameraPosition Position { get; }
        }
    }

    /// <summary>
    /// The view holding a map: its map is handed to the callback on the UI thread.
    /// </summary>
    public class MapView : FrameLayout
    {
        public MapView(Context? context) : base(context)
        {
        }

        public MapView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public GoogleMap Map { get; } = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback) => Post(() => callback.OnMapReady(Map));

        /// <summary>
        /// The lifecycle calls do nothing here; Play services' MapView needs them forwarded to
        /// create, draw and release the map.
        /// </summary>
        public void OnCreate(Android.OS.Bundle? savedInstanceState)
        {
        }

        public void OnStart()
        {
        }

        public void OnResume()
        {
        }

        public void OnPause()
        {
        }

        public void OnStop()
        {
        }

        public void OnDestroy()
        {
        }

        public void OnSaveInstanceState(Android.OS.Bundle outState)
        {
        }

        internal override string Describe()
        {
            var camera = Map.CameraPosition;
            var markers = string.Join(", ", Map.Markers.Where(m => m.Visible && m.Title != null).Select(m => $"{m.Title}@{m.Position}").Take(8));
            return FormattableString.Invariant($"camera={camera.Target} z{camera.Zoom:0.#} markers={Map.Markers.Count(m => m.Visible)} lines={Map.Polylines.Count}") + (markers.Length > 0 ? $" [{markers}]" : string.Empty);
        }
    }
}
