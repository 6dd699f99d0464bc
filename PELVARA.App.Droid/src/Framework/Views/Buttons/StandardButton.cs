/*
 * Provides a button with a title, a leading icon and an optional trailing icon, set up from
 * StandardButton layout attributes. The attributes are read with defaults and recycled before the
 * standard_button layout is inflated; the values are then applied to the looked-up views.
 * CustomizeDesign is a virtual step run at the end of construction, and disabled buttons are drawn
 * at a quarter opacity.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using PELVARA.App.Droid.Extensions;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class StandardButton : LinearLayout
    {
        protected TextView TitleView;
        private LinearLayout _mainLayout;
        private GravityFlags _gravity;
        protected ImageView IconView;
        protected ImageView IconEndView;
        private bool _iconHidden;
        private bool _iconEndHidden;

        public StandardButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = context.Theme.ObtainStyledAttributes(attrs,
                    Resource.Styleable.StandardButton, 0, 0);

            // Held in locals because the views they apply to exist only after inflation below.
            int iconResource, backgroundColor;
            bool iconHidden, iconEndHidden;
            string title;

            try
            {
                iconResource = a.GetResourceId(Resource.Styleable.StandardButton_standard_button_icon, Resource.Drawable.TripIcon6TabHighlighted);
                // The stored int is cast to GravityFlags; with no attribute the content is
                // centered.
                _gravity = (GravityFlags)a.GetInt(Resource.Styleable.StandardButton_standard_button_gravity, (int)GravityFlags.Center);
                backgroundColor = a.GetResourceId(Resource.Styleable.StandardButton_standard_button_backgroundColor, Resource.Color.standardBackgroundColor);
                iconHidden = a.GetBoolean(Resource.Styleable.StandardButton_standard_button_hideIcon, false);
                // The trailing icon is hidden by default, while the leading icon is shown by
                // default.
                iconEndHidden = a.GetBoolean(Resource.Styleable.StandardButton_standard_button_hideIconEnd, true);
                title = a.GetString(Resource.Styleable.StandardButton_standard_button_text);
            }
            finally
            {
                a.Recycle();
            }

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.standard_button, this, true);

            ViewCompat.SetElevation(this, 1);

            Clickable = true;
            Focusable = true;

            IconView = FindViewById<ImageView>(Resource.Id.standard_button_icon);
            IconEndView = FindViewById<ImageView>(Resource.Id.standard_button_icon_end);
            TitleView = FindViewById<TextView>(Resource.Id.standard_button_title);
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.standard_button_mainLayout);

            // Runs after _mainLayout is found, so the tint is applied rather than skipped by the
            // null check.
            SetBackgroundColor(backgroundColor);
            IconHidden = iconHidden;
            IconEndHidden = iconEndHidden;
            IconView.SetImageResource(iconResource);
            TitleView.Text = title;

            CustomizeDesign();
            UpdateVisualState();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before the subclass's own constructor
        /// body and cannot rely on that subclass's fields being set.
        /// </summary>
        protected virtual void CustomizeDesign()
        {
            _mainLayout.SetGravity(_gravity);
        }

        /// <summary>
        /// Reflects the enabled state only through opacity: 1 when enabled, 0.25 when disabled.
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

        public bool IconEndHidden
        {
            get => _iconEndHidden;
            set
            {
                _iconEndHidden = value;
                if (_iconEndHidden)
                    IconEndView.Visibility = ViewStates.Gone;
                else
                    IconEndView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Each change of Enabled also updates the opacity.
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

        /// <summary>
        /// Declared with new, so calls made through a View reference reach View.SetBackgroundColor,
        /// not this method. It tints the inner layout instead of the button itself and does nothing
        /// before that layout has been found.
        /// </summary>
        public new void SetBackgroundColor(int resource)
        {
            var layout = _mainLayout;
            if (layout == null)
            {
                return;
            }

            layout.SetBackgroundTintColor(resource);
        }

        /// <summary>
        /// Applies the same value to the icon tint and the title's text color so both match.
        /// </summary>
        public void SetContentColor(int resource)
        {
            IconView.SetTintColor(resource);
            TitleView.SetTextColor(resource);
        }

        public string Text
        {
            get { return TitleView.Text; }
            set { TitleView.Text = value; }
        }

        /// <summary>
        /// Write-only: the drawable id is applied and not stored.
        /// </summary>
        public int IconResource
        {
            set { IconView.SetImageResource(value); }
        }
    }
}
