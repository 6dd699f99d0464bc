/*
 * Keeps process-wide layout metrics in static fields. InitializeScaling reads the system display
 * once and derives spacing and card header height, and the read-only properties expose the
 * results. Until it runs, those properties return zero.
 */
using Android.Content.Res;
using Android.Views;
using AndroidX.Core.Content.Resources;

namespace PELVARA.App.Droid.Utilities
{
    public static class Configurations
    {
        public static int CornerRadius = 10;
        static float _scale;
        public static int CardTopHeight;
        public static int StatusBarHeight;
        public static bool SearchStops = false;

        static int _standardSpacing;
        static int _deviceHeight;
        static int _deviceWidth;
        static int _sideMargin;

        public static void InitializeScaling()
        {
            _deviceWidth = Resources.System.DisplayMetrics.WidthPixels;
            _deviceHeight = Resources.System.DisplayMetrics.HeightPixels;
            // Width is scaled against a 360-pixel baseline; a 1080-pixel-wide display gives scale
            // 3, so standard spacing is 30.
            _scale = _deviceWidth / 360f;

            _standardSpacing = (int)(10f * _scale);

            _sideMargin = 16;
            // Card top height follows density instead; at density 2.75 it is (int)101.75 = 101.
            CardTopHeight = (int)(37f * Resources.System.DisplayMetrics.Density);
        }

        public static int StandardSpacing
        {
            get { return _standardSpacing; }
        }

        public static int DeviceHeight
        {
            get { return _deviceHeight; }
        }

        public static int DeviceWidth
        {
            get { return _deviceWidth; }
        }

        public static int SideMargin
        {
            get { return _sideMargin; }
        }

        public static int DefaultOpenHeigth
        {
            get => (int)(DeviceHeight * 0.6);
        }

        /// <summary>
        /// Caps the shared radius by the view's larger side; an unmeasured view gets the plain
        /// radius.
        /// </summary>
        public static int GetViewCornerRadius(View view)
        {
            if (view.Height > 0 && view.Width > 0)
            {
                var size = (view.Width > view.Height) ? view.Width : view.Height;
                return (CornerRadius < size) ? CornerRadius : size;
            }

            return CornerRadius;
        }
    }
}
