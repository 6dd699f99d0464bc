/*
 * A clickable, focusable card-style button with an optional icon and a label, configured from XML
 * attributes. The constructor reads the icon, text, hidden flag and text appearance, inflates its
 * layout and stores the child views it finds. Those view fields are internal, so a subclass can
 * restyle the same children. Enabled swaps the card background between a bordered and a borderless
 * drawable, and IconHidden switches the icon between Gone and Visible.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
	public class CheckoutButton : LinearLayout
	{

        private string _text;
		private int _iconResource;
		private int _textAppearance;
		internal LinearLayout _mainContent;
		internal TextView _textView;
		internal ImageView _iconView;
		internal bool _iconHidden;

		public override bool Enabled
		{
			get => base.Enabled;
			set
			{
				base.Enabled = value;

				// Enabled can be assigned before the constructor has found _mainContent. The early
				// return keeps the background swap from touching an unassigned view.
				if (_mainContent is null)
					return;

				if (value)
				{
					_mainContent.SetBackgroundResource(Resource.Drawable.GreenCardBackground);
				}
				else
				{
					_mainContent.SetBackgroundResource(Resource.Drawable.GreenCardBackgroundNoBorder);
				}
			}
		}
		
		public bool IconHidden
		{
			get => _iconHidden;
			set
			{
				_iconHidden = value;
				if (_iconHidden)
				{
					_iconView.Visibility = ViewStates.Gone;
				}
				else
				{
					_iconView.Visibility = ViewStates.Visible;
				}
			}
		}

		public CheckoutButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Android.Content.Res.TypedArray a = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.CheckoutButton, 0, 0);
			try
			{
				// Missing attributes fall back to a dot drawable for the icon, false for the
				// hidden flag and a fixed style for the text appearance. A missing text leaves
				// _text null.
				_iconResource = a.GetResourceId(1, Resource.Drawable.separator_dot);
				_text = a.GetString(2);
				_iconHidden = a.GetBoolean(0, false);
				_textAppearance = a.GetResourceId(3, Resource.Style.FareSelectionButton_TextStyle);
			}
			finally
			{
				a.Recycle();
			}

			var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.CheckoutButton, this, true);
			
			_mainContent = FindViewById<LinearLayout>(Resource.Id.mainContent);
 			_iconView = FindViewById<ImageView>(Resource.Id.iconView);
			_textView = FindViewById<TextView>(Resource.Id.textView);

			// The image resource is applied only when the icon starts out visible; a hidden icon
			// gets no image here.
			if (_iconHidden)
				_iconView.Visibility = ViewStates.Gone;
			else
				_iconView.SetImageResource(_iconResource);

			_textView.SetTextAppearance(_textAppearance);
			_textView.Text = _text;


			Clickable = true;
			Focusable = true;
		}

		
        public string Text
        {
            get => _text;
            set
            {
                // The text from attributes is applied at construction; this setter writes later
                // values to the view.
                _text = value;
                if (_textView != null)
                    _textView.Text = _text;
            }
        }


    }
}
