/*
 * A clickable row with a leading icon, a title and an optional trailing link icon. The constructor
 * reads the icon and text from XML attributes and inflates the row layout into itself. It starts
 * with the link icon hidden, then applies the icon and text. Afterwards Icon, Text and HasLinkIcon
 * update the inflated views directly.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class ListButton : LinearLayout
    {
        private string _text;
        private int _iconResource;

        public TextView _titleView;
        private ImageView _iconView;
        private ImageView _linkIconView;

        public bool HasLinkIcon
        {
            // HasLinkIcon is kept only in the link view's visibility. True shows the link icon;
            // false collapses it with Gone, so it takes no space.
            get => _linkIconView.Visibility == ViewStates.Visible;
            set => _linkIconView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }


        public int Icon { 
            get => _iconResource;
            set {
                _iconResource = value;
                _iconView.SetImageResource(_iconResource);
            }
        }

        public string Text { 
            get => _text;
            set {
                _text = value;
                // The null check lets Text be assigned before the title view is found. Icon has no
                // such guard and needs the inflated icon view to exist.
                if(_titleView != null)
                    _titleView.Text = _text;
            }
        }

        public ListButton (Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Android.Content.Res.TypedArray a = context.Theme.ObtainStyledAttributes (attrs, Resource.Styleable.ListButton, 0, 0);
            try {
                // Without these attributes the icon defaults to a dot drawable and the text stays
                // null.
                _iconResource = a.GetResourceId(0, Resource.Drawable.separator_dot);
                _text = a.GetString(1);
            }
            finally {
                a.Recycle ();
            }

            this.Clickable = true;

            var inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
            inflater.Inflate (Resource.Layout.ListButton, this, true);

            _titleView = FindViewById<TextView> (Resource.Id.titleView);

            _iconView = FindViewById<ImageView> (Resource.Id.iconView);

            _linkIconView = FindViewById<ImageView> (Resource.Id.linkIconView);
            _linkIconView.Visibility = ViewStates.Gone;

            _iconView.SetImageResource (_iconResource);
            _titleView.Text = _text;
        }
    }
}
