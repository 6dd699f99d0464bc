/*
 * A reusable button built from an inflated layout that holds an icon and a label. The constructor
 * reads the icon, text, icon-hidden flag and text appearance from XML attributes, inflates the
 * layout into itself, finds the inner views and applies those values. After construction, the
 * Enabled, IconHidden and Text setters and the two colour methods change only those inner views.
 * The inner views are assigned only in the constructor, so the setters that use them rely on it
 * having finished.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Droid.Extensions;
using LayoutInflater = Android.Views.LayoutInflater;
using Re = Resource;
using View = Android.Views.View;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
	public class ModalButton : LinearLayout
	{
		private string _text;

		private int _iconResource;

        private int _textAppearance;

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // This guards calls made before the constructor has found the wrapper view. The
                // background is then left unchanged.
                if (_mainContent is null) 
                    return;

                // The wrapper's background drawable is swapped; the outer layout keeps its own
                // background.
                if (value)
                {
                    _mainContent.SetBackgroundResource(Re.Drawable.modal_button_background_enabled);
                }
                else
                {
					_mainContent.SetBackgroundResource(Re.Drawable.modal_button_background_disabled);
                }
            }
        }

        internal bool _iconHidden;

		internal LinearLayout _mainContent;

		internal TextView _textView;

		internal ImageView _iconView;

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

		public ModalButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var typedArray = context.Theme.ObtainStyledAttributes(
				attrs,
				Re.Styleable.CheckoutButton,
				0, 0);

			try
			{
				// When an attribute is absent, the defaults are the bot drawable for the icon,
				// false for hiding, and CheckoutButtonText for the text appearance.
				_iconResource = typedArray.GetResourceId(Re.Styleable.ModalButton_iconResource, Re.Drawable.bot);
				_text = typedArray.GetString(Re.Styleable.ModalButton_text);
				_iconHidden = typedArray.GetBoolean(Re.Styleable.ModalButton_iconHidden, false);
				_textAppearance = typedArray.GetResourceId(Re.Styleable.ModalButton_textAppearance, Re.Style.CheckoutButtonText);
			}
			finally
			{
				// Recycle runs in finally, so the typed array is released even if one of the reads
				// throws.
				typedArray.Recycle();
			}

			LayoutInflater from = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			from.Inflate(Re.Layout.layout_modal_button, this, attachToRoot: true);

			_mainContent = FindViewById<LinearLayout>(Re.Id.layout_modal_button_wrapper);

			_iconView = FindViewById<ImageView>(Re.Id.layout_modal_button_icon);

			// -2 is the Android WRAP_CONTENT value, so the icon takes only its own size and is
			// centred.
			LayoutParams layoutParams1 = new LinearLayout.LayoutParams(-2, -2);
			layoutParams1.Gravity = GravityFlags.Center;
			_iconView.LayoutParameters = layoutParams1;
            // SetPadding takes raw pixels, so this left inset does not scale with screen density.
            _iconView.SetPadding(20, 0, 0, 0);

            _textView = FindViewById<TextView>(Re.Id.layout_modal_button_text);

			LayoutParams layoutParams2 = new LinearLayout.LayoutParams(-2, -2);
			layoutParams2.Gravity = GravityFlags.Center;
			_textView.LayoutParameters = layoutParams2;

			// Gone collapses a hidden icon so it takes no space. Otherwise the icon from XML is
			// loaded.
			if (_iconHidden )
			{
				_iconView.Visibility = ViewStates.Gone;
			}
			else
			{
				_iconView.SetImageResource(_iconResource);
			}
            _textView.SetTextAppearance(_textAppearance);
			_textView.Text = _text;

			// These make the whole layout, rather than only the inner views, receive clicks and
			// focus.
			Clickable = true;
			Focusable = true;
		}

		/// <summary>
		/// Text from XML is stored and pushed to _textView in the constructor. Assigning
		/// this property updates the visible text.
		/// </summary>
		public string Text
		{
			get => _text;
			set
			{
				_text = value;
				// The value is stored in _text even when the text view is not yet found. The
				// constructor later pushes _text into it.
				if (_textView != null)
				{
					_textView.Text = _text;
				}
			}
		}

		/// <summary>
		/// This tints the inner wrapper, not the outer layout, and does nothing when the wrapper is
		/// missing.
		/// </summary>
		public void SetBackgroundColor(int resource)
		{
			LinearLayout layout = _mainContent;
			if (layout == null)
			{
				return;
			}
			layout.SetBackgroundTintColor(resource);
		}

		public void SetContentColor(int resource)
		{
			// The icon and the text get the same colour value.
			_iconView.SetTintColor(resource);
			_textView.SetTextColor(resource);
		}
	}
}
