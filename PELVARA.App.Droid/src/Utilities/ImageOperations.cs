/*
 * Converts pixels to density-independent units; 300 pixels at density 3 give 100.
 */
using Android.Content.Res;

namespace PELVARA.App.Droid.Utilities
{
    public class ImageOperations
    {
        public ImageOperations()
        {

        }

        public static int ConvertPixelsToDp(float pixelValue, Resources res)
        {
            return (int)((pixelValue) / res.DisplayMetrics.Density);
        }
    }
}
