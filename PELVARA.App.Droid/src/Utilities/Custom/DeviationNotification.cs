/*
 * A LinearLayout that renders one deviation as a bordered notice with a title, a collapsible body
 * text, an info or warning icon and a coloured line. The constructor copies title, text and
 * severity from the Deviation, inflates the component layout into itself, then applies the values
 * in UpdateView. InflateLayout must run first because UpdateView writes into the child views it
 * looks up. Tapping the notice or its expand button toggles the body text. Title, text, severity
 * and the expanded flag are written to and read back from a Bundle when instance state is saved
 * and restored.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable.Design;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.Api.DTO.Deviation;
using Android.Runtime;
using PELVARA.App.Droid.Extensions;
using Android.OS;
using Microsoft.Maui.ApplicationModel;
using Android.Animation;
using Android.Graphics.Drawables;
using Android.Graphics;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Utilities.Custom
{
    public class DeviationNotification : LinearLayout
    {
        /// <summary>
        /// Colour strings for the line, parsed while the layout is inflated.
        /// </summary>
        private readonly LineColors _lineColors;

        /// <summary>
        /// Saved and restored with the instance state; Toggle decides from the body text's
        /// visibility, not from this flag.
        /// </summary>
        private bool _expanded;
        private FrameLayout _warningImageView;
        private FrameLayout _infoImageView;
        private View _line;
        private TextView _textTextView;
        private TextView _titleTextView;
        private ImageButton _expandButton;
        private LinearLayout _buttonLayout;
        /// <summary>
        /// Bundle keys used in OnSaveInstanceState and OnRestoreInstanceState; the parent's own
        /// state is nested under the first key.
        /// </summary>
        private static readonly string KEY_PARENT_STATE = "datepicker_parent_state";
        private static readonly string KEY_TITLE_STATE = "title_state";
        private static readonly string KEY_TEXT_STATE = "text_state";
        private static readonly string KEY_SEVERITY_STATE = "severity_state";
        private static readonly string KEY_EXPANDED_STATE = "expanded_state";

        public string Title { get; set; }

        public string Text { get; set; }

        public DeviationSeverity Severity { get; set; }

        public DeviationNotification(Context context, LineColors lineColors, Deviation deviation, bool hideLine = false) : base(context)
        {
            Text = deviation.Text;
            Title = deviation.Title;
            Severity = deviation.Severity;
            _expanded = false;

            _lineColors = lineColors;

            InflateLayout();
            UpdateView();

            if (hideLine)
            {
                // Gone rather than Invisible, so the hidden line takes no space.
                _line.Visibility = ViewStates.Gone;
            }
        }

        public void Toggle()
        {
            // The body text's visibility is the open/closed state: Gone means collapsed, so the
            // text is shown and the button switches to the Open image and a "show less"
            // description for screen readers.
            if (_textTextView.Visibility == ViewStates.Gone)
            {
                _textTextView.Visibility = ViewStates.Visible;
                _expandButton.SetImageResource(Resource.Drawable.Open);

                _expandButton.ContentDescription = Strings.accessibilityShowLess;
            }
            else
            {
                _textTextView.Visibility = ViewStates.Gone;
                _expandButton.SetImageResource(Resource.Drawable.Closed);

                _expandButton.ContentDescription = Strings.accessibilityShowMore;
            }
        }

        protected override IParcelable OnSaveInstanceState()
        {
            Bundle bundle = new Bundle();

            // The base view state is nested so OnRestoreInstanceState can hand it back to the base
            // class.
            bundle.PutParcelable(KEY_PARENT_STATE, base.OnSaveInstanceState());

            bundle.PutString(KEY_TITLE_STATE, Title);
            bundle.PutString(KEY_TEXT_STATE, Text);

            // Severity is stored by enum name, e.g. Information, and parsed back by name on
            // restore.
            bundle.PutString(KEY_SEVERITY_STATE, Severity.ToString());

            bundle.PutBoolean(KEY_EXPANDED_STATE, _expanded);

            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            // Only a Bundle is unpacked here; any other state goes straight to the base class.
            if (state is Bundle bundle)
            {
                base.OnRestoreInstanceState(bundle.GetParcelable(KEY_PARENT_STATE) as IParcelable);

                Title = bundle.GetString(KEY_TITLE_STATE, "");
                Text = bundle.GetString(KEY_TEXT_STATE, "");

                Severity = (DeviationSeverity)Enum.Parse(typeof(DeviationSeverity), bundle.GetString(KEY_SEVERITY_STATE, ""));
                
                _expanded = bundle.GetBoolean(KEY_EXPANDED_STATE, false);
            }
            else
            {
                base.OnRestoreInstanceState(state);
            }
        }

        private void InflateLayout()
        {
            LayoutInflater inflater = LayoutInflater.FromContext(Context);
            // Passing this as the root attaches the inflated views as children of this layout.
            inflater.Inflate(Resource.Layout.ComponentDeviationNotification, this);

            _buttonLayout = FindViewById<LinearLayout>(Resource.Id.LinearLayoutButton);

            // ClipToOutline exists from API level 21, so older devices skip it.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                _buttonLayout.ClipToOutline = true;
            }

            _warningImageView = FindViewById<FrameLayout>(Resource.Id.ImageViewWarning);
            _infoImageView = FindViewById<FrameLayout>(Resource.Id.ImageViewInfo);

            _line = FindViewById<View>(Resource.Id.ViewLine);

            _titleTextView = FindViewById<TextView>(Resource.Id.TextViewTitle);

            _textTextView = FindViewById<TextView>(Resource.Id.TextViewText);

            _expandButton = FindViewById<ImageButton>(Resource.Id.ImageButtonExpand);
            _expandButton.ContentDescription = Strings.accessibilityShowMore;

            var layout = FindViewById<LinearLayout>(Resource.Id.LinearLayout);

            // Changing transitions animate the parents' size change when the body text appears or
            // disappears.
            layout.LayoutTransition.EnableTransitionType(LayoutTransitionType.Changing);

            var relativeLayout = FindViewById<RelativeLayout>(Resource.Id.RelativeLayout);

            relativeLayout.LayoutTransition.EnableTransitionType(LayoutTransitionType.Changing);


            // Black is the fallback when a colour string cannot be parsed.
            Color fillColor = Color.Black;
            Color shadowColor = Color.Black;

            try
            {
                // Color.ParseColor throws IllegalArgumentException for an unparsable string; it is
                // swallowed so the fill stays black.
                fillColor = Color.ParseColor(_lineColors.FillColor);
            }
            catch(Java.Lang.IllegalArgumentException) { }

            if (!string.IsNullOrEmpty(_lineColors.ShadowColor))
            {
                // Like the fill colour, an invalid shadow colour falls back to black.
                try
                {
                    shadowColor = Color.ParseColor(_lineColors.ShadowColor);
                }
                catch(Java.Lang.IllegalArgumentException) { }

                // Mutate gives this view its own drawable state, so recolouring the layers does
                // not change other views using the same drawable resource.
                LayerDrawable layer = (LayerDrawable)Platform.CurrentActivity.GetDrawable(Resource.Drawable.line_background).Mutate();

                GradientDrawable shadowShape = (GradientDrawable)layer.FindDrawableByLayerId(Resource.Id.shadowline);
                GradientDrawable fillShape = (GradientDrawable)layer.FindDrawableByLayerId(Resource.Id.fillline);

                shadowShape.SetColor(shadowColor);
                fillShape.SetColor(fillColor);

                _line.Background = layer;
            }
            else
            {
                // Without a shadow colour the line is a flat fill colour.
                _line.SetBackgroundColor(fillColor);
            }

            LayoutTransition transition = _buttonLayout.LayoutTransition;
            transition.EnableTransitionType(LayoutTransitionType.Changing);

            // Both the whole button area and the expand button toggle the body text.
            _buttonLayout.Click += OnExpandClick;
            _expandButton.Click += OnExpandClick;
        }

        void OnExpandClick(object sender, EventArgs e)
        {
            Toggle();
        }

        private void UpdateView()
        {
            _titleTextView.Text = Title;

            _textTextView.Text = Text;

            // Only Information gets the info icon and info colours; every other severity is shown
            // as a warning.
            if (Severity == DeviationSeverity.Information)
            {
                _warningImageView.Visibility = ViewStates.Gone;
                _infoImageView.Visibility = ViewStates.Visible;
            }
            else
            {
                _warningImageView.Visibility = ViewStates.Visible;
                _infoImageView.Visibility = ViewStates.Gone;
            }

            int lineColor = Severity == DeviationSeverity.Information ? Resource.Color.component_info_deviation_notification_divider_line
                : Resource.Color.component_warning_deviation_notification_divider_line;

            int backgroundColor = Severity == DeviationSeverity.Information ? Resource.Color.component_info_deviation_notification_background
                : Resource.Color.component_warning_deviation_notification_background;

            // Hands the chosen colour resource IDs and a width of 2 to the AddBorder extension on
            // the button area.
            _buttonLayout.AddBorder(2, lineColor, backgroundColor);
        }
    }
}
