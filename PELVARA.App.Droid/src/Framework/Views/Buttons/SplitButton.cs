/*
 * Provides a two-part button with an upper section holding icon, title and subtext and a lower
 * section, plus an optional badge. Title, subtext, icon and whether to show the badge come from
 * SplitButton layout attributes; the two sections get backgrounds with matching rounded corners.
 * The badge is visible only while the show-badge attribute is on and the badge text is not empty.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using PELVARA.App.Droid.Utilities;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class SplitButton : FrameLayout
    {
        private string _text;
        /// <summary>
        /// Starts non-empty, so the badge shows whenever the show-badge attribute is true, even
        /// before BadgeText is set.
        /// </summary>
        private string _badgeText = "50 kr";
        private int _iconResource;
        private string _subText;
        private bool _showBadge;

        private TextView _titleView;
        private ImageView _iconView;
        private TextView _subTextView;
        private TextView _badgeTextView;

        public SplitButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = context.Theme.ObtainStyledAttributes(attrs,
                    Resource.Styleable.SplitButton, 0, 0);

            try
            {
                // A literal resource id is used when the icon attribute is missing.
                _iconResource = a.GetResourceId(Resource.Styleable.SplitButton_split_button_icon, 2131165409);
                _text = a.GetString(Resource.Styleable.SplitButton_split_button_title);
                _subText = a.GetString(Resource.Styleable.SplitButton_split_button_subtext);
                _showBadge = a.GetBoolean(Resource.Styleable.SplitButton_split_button_show_badge, false);
            }
            finally
            {
                a.Recycle();
            }

            Clickable = true;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.split_button, this, true);

            var cornerRadius = Configurations.GetViewCornerRadius(this);
            var TopLeftLayout = FindViewById<LinearLayout>(Resource.Id.split_button_TopLeftLayout);
            var paintDrawableTopLeft = new PaintDrawable();
            // PaintDrawable radii come as x,y pairs for top-left, top-right, bottom-right and
            // bottom-left; with a radius of 8 this array rounds the two top corners by 8 and
            // leaves the bottom square.
            paintDrawableTopLeft.SetCornerRadii(new float[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, 0, 0, 0, 0 });
            ViewCompat.SetBackground(TopLeftLayout, paintDrawableTopLeft);

            var BottomRightLayout = FindViewById<FrameLayout>(Resource.Id.split_button_BottomRightLayout);
            var paintDrawableBottomRight = new PaintDrawable();
            // The reverse array rounds the bottom two corners, so the two sections together look
            // like one rounded shape.
            paintDrawableBottomRight.SetCornerRadii(new float[] { 0, 0, 0, 0, cornerRadius, cornerRadius, cornerRadius, cornerRadius });
            ViewCompat.SetBackground(BottomRightLayout, paintDrawableBottomRight);

            _iconView = FindViewById<ImageView>(Resource.Id.split_button_icon);
            _titleView = FindViewById<TextView>(Resource.Id.split_button_title);
            _subTextView = FindViewById<TextView>(Resource.Id.split_button_subtext);
            _badgeTextView = FindViewById<TextView>(Resource.Id.badgetext);

            _iconView.SetImageResource(_iconResource);
            _titleView.Text = _text;
            _subTextView.Text = _subText;
            // UpdateVisualState right below applies the same rule plus the empty-text check, and
            // its result is the one that stands.
            _badgeTextView.Visibility = _showBadge ? ViewStates.Visible : ViewStates.Gone;

            UpdateVisualState();
        }

        /// <summary>
        /// Hides the badge when there is no text or the attribute is off; for example, empty text
        /// hides it even with the show-badge attribute true.
        /// </summary>
        private void UpdateVisualState()
        {
            if (string.IsNullOrEmpty(_badgeText) || !_showBadge)
                _badgeTextView.Visibility = ViewStates.Gone;
            else
                _badgeTextView.Visibility = ViewStates.Visible;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                _titleView.Text = _text;
            }
        }

        public string SubText
        {
            get { return _subText; }
            set
            {
                _subText = value;
                _subTextView.Text = _subText;
            }
        }

        /// <summary>
        /// Setting the text also rechecks visibility, so setting null or empty hides the badge.
        /// </summary>
        public string BadgeText
        {
            get { return _badgeText; }
            set
            {
                _badgeText = value;
                _badgeTextView.Text = _badgeText;
                UpdateVisualState();
            }
        }
    }
}
