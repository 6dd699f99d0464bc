/*
 * Bundles a Google Maps Marker and a BaseMapHolder.MapMarker for a marker click handler; both are
 * set once in the constructor and cannot be reassigned.
 */
using Android.Gms.Maps.Model;
using PELVARA.App.Droid;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.CustomEventArgs
{
    public class MarkerClickEventArgs
    {
        public MarkerClickEventArgs(Marker marker, BaseMapHolder.MapMarker mapMarker)
        {
            Marker = marker;
            MapMarker = mapMarker;
        }

        public Marker Marker { get; }
        public BaseMapHolder.MapMarker MapMarker { get; }
    }
}
