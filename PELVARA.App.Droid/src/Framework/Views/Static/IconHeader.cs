/*
 * A header that shows an icon beside a title, both read from XML attributes. The constructor reads
 * the attributes and recycles the array, inflates the layout into itself and applies the text and
 * icon. Afterwards Icon and Text change the stored value and its view together.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;

namespace PELVARA.App.Droid.Framework.Views.Static
{
    public class IconHeader : LinearLayout
    {
        private string _text;
        private int _iconResource;

        public TextView _titleView;
        private ImageView _iconView;
		

        public IconHeader (Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray a = context.Theme.ObtainStyledAttributes (attrs, Resource.Styleable.IconHeader, 0, 0);
            try {
                // Without these attributes the icon falls back to a dot drawable and the text
                // stays null.
                _iconResource = a.GetResourceId(0, Resource.Drawable.separator_dot);
                _text = a.GetString(1);
            }
            finally {
                a.Recycle ();
            }

            var inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
            inflater.Inflate (Resource.Layout.IconHeader, this, true);

            _titleView = FindViewById<TextView> (Resource.Id.titleView);
            _iconView = FindViewById<ImageView> (Resource.Id.iconView);
            // The text read from attributes is stored and put into the title view here; the Text
            // setter updates it later.
            _titleView.Text = _text;
            _iconView.SetImageResource (_iconResource);
        }

        public int Icon 
        { 
            get => _iconResource;
            set
            {
                _iconResource = value;
                // Unlike Text, Icon has no null guard, so it relies on the constructor having
                // already found the icon view.
                _iconView.SetImageResource(_iconResource);
            }
        }

        public string Text 
        { 
            get => _text;
            set
            {
                _text = value;
                if(_titleView != null)
                    _titleView.Text = _text;
            }
        }

	}
}
