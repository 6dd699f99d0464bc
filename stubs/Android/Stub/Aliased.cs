// Stand-in for bound types the app names only in using-alias lines (Toolbar, TaskStackBuilder, ListFragment, AppCompatRadioButton, Android.App.AlertDialog): the types exist, with nothing the app does not call.
namespace Android.Widget
{
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context? context) : base(context)
        {
        }
    }
}

namespace Android.App
{
    public sealed class TaskStackBuilder : Java.Lang.Object
    {
        private TaskStackBuilder()
        {
        }
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Android.Content.Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class ListFragment : Fragment
    {
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatRadioButton : Android.Widget.RadioButton
    {
        public AppCompatRadioButton(Android.Content.Context? context) : base(context)
        {
        }
    }
}
