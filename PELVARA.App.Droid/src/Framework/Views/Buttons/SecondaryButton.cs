/*
 * Provides a button made from a title and an icon, read from the SecondaryButton layout
 * attributes. The attributes are read and the TypedArray recycled before the layout is inflated;
 * the title and icon views are then looked up and filled. Disabled buttons are drawn at a quarter
 * opacity, and the icon can be hidden or replaced after construction.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class SecondaryButton : LinearLayout
    {
        protected TextView TitleView;
        protected ImageView IconView;
        private bool _iconHidden;

        public SecondaryButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The typed array must be recycled once read; the finally block does this even if a
            // lookup throws.
            var a = context.Theme.ObtainStyledAttributes(attrs,
                    Resource.Styleable.SecondaryButton, 0, 0);

            int iconResource;
            string title;

            try
            {
                // With no icon attribute, the TripIcon6TabHighlighted drawable is used.
                iconResource = a.GetResourceId(Resource.Styleable.SecondaryButton_button_icon, Resource.Drawable.TripIcon6TabHighlighted);
                title = a.GetString(Resource.Styleable.SecondaryButton_button_text);
            }
            finally
            {
                a.Recycle();
            }

            ViewCompat.SetElevation(this, 1);

            // Virtual so subclasses can inflate another layout, which must still contain the
            // secondary_button_title and secondary_button_icon ids or the lookups below return
            // null.
            InflateLayout(context);

            Clickable = true;
            Focusable = true;

            TitleView = FindViewById<TextView>(Resource.Id.secondary_button_title);
            IconView = FindViewById<ImageView>(Resource.Id.secondary_button_icon);

            TitleView.Text = title;
            IconView.SetImageResource(iconResource);

            UpdateVisualState();
        }

        protected virtual void InflateLayout(Context context)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.secondary_button, this, true);
        }

        /// <summary>
        /// Shows the enabled state by opacity only: 1 when enabled, 0.25 when disabled.
        /// </summary>
        private void UpdateVisualState()
        {
            if (Enabled)
            {
                Alpha = 1f;
            }
            else
            {
                Alpha = 0.25f;
            }
        }

        /// <summary>
        /// Gone removes the icon from the layout rather than leaving empty space.
        /// </summary>
        public bool IconHidden
        {
            get => _iconHidden;
            set
            {
                _iconHidden = value;
                if (_iconHidden)
                    IconView.Visibility = ViewStates.Gone;
                else
                    IconView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Keeps the opacity in step with each Enabled change.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                UpdateVisualState();
            }
        }

        public string Text
        {
            get { return TitleView.Text; }
            set { TitleView.Text = value; }
        }

        /// <summary>
        /// Write-only: the drawable id is applied right away and not stored.
        /// </summary>
        public int IconResource
        {
            set { IconView.SetImageResource(value); }
        }
    }
}
