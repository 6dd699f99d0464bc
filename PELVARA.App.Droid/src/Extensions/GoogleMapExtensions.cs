/*
 * Runs Google Maps calls on the main thread through .NET MAUI's MainThread, whatever thread the
 * caller is on. Markers are added synchronously by blocking the caller until the UI callback has
 * run. Polylines are added through an awaitable task. Camera moves are fire-and-forget, and their
 * failures are reported to analytics. ToBounds converts a map LatLngBounds into the app's Bounds
 * type.
 */
using System.Threading.Tasks;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Fragments;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Business.Entities.Imported.Maps.Geometry;

namespace PELVARA.App.Droid.Extensions
{
    public static class GoogleMapExtensions
    {
        public static Marker AddMarkerOnMainThread(this GoogleMap map, MarkerOptions options)
        {
            // The completion source carries either the marker or the exception from the UI
            // callback back to the blocked caller.
            var tcs = new TaskCompletionSource<Marker>();
            Marker marker = null;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    marker = map.AddMarker(options);
                    tcs.TrySetResult(marker);
                }
                catch (System.Exception _exception)
                {
                    tcs.TrySetException(_exception);
                }
            });

            // Blocks until the UI callback finishes; an exception from AddMarker surfaces here
            // wrapped in an AggregateException.
            tcs.Task.Wait();
            return tcs.Task.Result;
        }

        public static async Task<Polyline> AddPolylineOnMainThreadAsync(this GoogleMap map, PolylineOptions options)
        {
            // An exception from AddPolyline reaches the awaiting caller through the returned task.
            return await MainThread.InvokeOnMainThreadAsync(() =>
            {
                return map.AddPolyline(options);
            });
        }

        public static void MoveCameraOnMainThread(this GoogleMap map, CameraUpdate cameraUpdate, int[] debug = null)
        {
            // Returns before the camera moves, so an exception cannot reach the caller; it is
            // caught and reported inside the callback instead.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    map.MoveCamera(cameraUpdate);
                }
                catch (System.Exception _exception)
                {
                    // When debug is given, it must hold at least five measurements, read as
                    // indices 0 to 4. They go into the report message in this order: map view
                    // height, tab height, peek, visible map height and bounds diagonal, with the
                    // status bar height added between the last two.
                    if (debug != null)
                    {
                        AnalyticsHelper.Instance.SendException(typeof(TravelMapHolder),
                                            string.Concat("Crash.TravelMapHolder",
                                                          $" mapViewHeight:{debug[0]}",
                                                          $" tabHeight:{debug[1]}",
                                                          $" peek:{debug[2]}",
                                                          $" visibleMapHeight:{debug[3]}",
                                                          $" statusBarHeight:{Configurations.StatusBarHeight}",
                                                          $" boundsDiagonal:{debug[4]}"),
                                            _exception,
                                            false,
                                            nameof(MoveCameraOnMainThread));
                    }
                    else
                    {
                        AnalyticsHelper.Instance.SendException(typeof(TravelMapHolder),
                                           $"MoveCameraOnMainThread crashed with an exception",
                                           _exception,
                                           false,
                                           nameof(MoveCameraOnMainThread));
                    }
                }
            });
        }

        public static Bounds ToBounds(this LatLngBounds b)
        {
            // Arguments go in the order southwest longitude, northeast longitude, southwest
            // latitude, northeast latitude, that is the west, east, south and north edges.
            return new Bounds(b.Southwest.Longitude, b.Northeast.Longitude, b.Southwest.Latitude, b.Northeast.Latitude);
        }
    }
}
