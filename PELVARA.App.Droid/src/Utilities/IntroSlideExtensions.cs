/*
 * Looks up a drawable resource ID by field name through reflection; an unknown name leaves the
 * field null, so GetValue throws.
 */
using Android.App;
using Android.Runtime;

namespace PELVARA.App.Droid.Utilities
{
    public static class IntroSlideExtensions
    {
   
        public static int Drawable(this string s)
        {
            var myType = typeof(Resource.Drawable);
            var myFieldInfo = myType.GetField(s);
            return (int)myFieldInfo.GetValue(null);
        }
    }
}
