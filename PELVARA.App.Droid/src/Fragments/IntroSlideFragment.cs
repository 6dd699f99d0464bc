/*
 * One intro slide that shows an image, a header and a text. The values are kept in the fragment's
 * Arguments bundle as well as in fields. Android recreates fragments through the parameterless
 * constructor, and only the bundle survives that. OnCreateView reads the values back from the
 * bundle before it fills the inflated layout.
 */
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Widget;

namespace PELVARA.App.Droid.Fragments
{
    public class IntroSlideFragment : Fragment
    {
        private int _resourceid;
        private string _header;
        private string _text;
        public IntroSlideFragment() { }
        public IntroSlideFragment(int resourceId, string header, string text) : this()
        {
            _resourceid = resourceId;
            _header = header;
            _text = text;
            Bundle args = new Bundle();
            // These keys must match the ones read in OnCreateView.
            args.PutInt("resourceid", resourceId);
            args.PutString("header", header);
            args.PutString("text", text);
            Arguments = args;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // When Arguments is null, the fields keep their current values, which are 0 and null
            // after the parameterless constructor.
            if (Arguments != null)
            {
                _resourceid = Arguments.GetInt("resourceid");
                _header = Arguments.GetString("header");
                _text = Arguments.GetString("text");
            }
            // Inflated without a parent, so this call does not apply the layout parameters of the
            // layout's root element.
            View view = inflater.Inflate(2131427403, null);
            ImageView imageViewPage = view.FindViewById<ImageView>(2131231150);
            imageViewPage.SetImageResource(_resourceid);
            TextView textViewHeader = view.FindViewById<TextView>(2131231149);
            textViewHeader.Text = _header;
            TextView textViewSlideText = view.FindViewById<TextView>(2131231151);
            textViewSlideText.Text = _text;

            return view;
        }

    }
}
