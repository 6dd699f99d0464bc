/*
 * Builds the small badge that stands for one line of a trip: a walking icon, a coloured circle
 * with the line number, or a coloured text label. The constructor inflates the layout and hides
 * all three variants. It then sets the accessibility description and line text and shows one
 * variant. The choice depends on whether the line is a walk, whether specialWalk is set and
 * whether its traffic type draws the number in a circle. Line colours come from parsed colour
 * codes, with black and white as fallbacks.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using Java.Lang;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Framework.Views.Travel
{
    
    public class TravelIcon : LinearLayout
    {
        TextView _numberTextRound;
        TextView _textLabel;

        /// <summary>
        /// Write-only. The round number and the text label both receive the same line text, and
        /// visibility decides which one is seen.
        /// </summary>
        public string LineName
        {
            set
            {
                _numberTextRound.Text = value;
                _textLabel.Text = value;
            }
        }
       
        public TravelIcon(Context context, Line line, bool specialWalk = false) : base(context)
        {

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.TravelIcon, this, true);

            _numberTextRound = FindViewById<TextView>(Resource.Id.numberTextRound);
            _textLabel = FindViewById<TextView>(Resource.Id.textLabel);
            var iconBackground = FindViewById<ImageView>(Resource.Id.icon_holder);
            var transportContainer = FindViewById<ConstraintLayout>(Resource.Id.container);
            var walkDefaultIcon = FindViewById<ImageView>(Resource.Id.walk_default_icon);
            walkDefaultIcon.Visibility = ViewStates.Gone;
            transportContainer.Visibility = ViewStates.Gone;
            _textLabel.Visibility = ViewStates.Gone;

            // Non-walking lines and lines with a train number are described by their line number
            // text. A walking line with TrainNo 0 is described as its traffic type name followed
            // by the line name.
            ContentDescription = line.TrainNo != 0 || line.TrafficType.IsWalk == false ? line.GetLineNoText() : $"{line.TrafficType.Name} {line.Name}";
            LineName = line.GetLineNoText();


            if (line.TrafficType.IsWalk)
            {
                // A special walk shows the walk icon inside a holder filtered to black, with the
                // number hidden. A plain walk shows only the text label.
                if(specialWalk)
                {
                    walkDefaultIcon.Visibility = ViewStates.Visible;
                    transportContainer.Visibility = ViewStates.Visible;
                    _numberTextRound.Visibility = ViewStates.Gone;
                    iconBackground.SetColorFilter(Color.Black);
                }
                else
                {
                    _textLabel.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                var backgroundColor = Color.Black;
                var backgroundColorCode = line.GetLineBackgroundColorCode().FillColor;

                // An unparsable fill code leaves the background black, and an unparsable text
                // colour code below leaves the text white.
                try
                {
                    backgroundColor = Color.ParseColor(backgroundColorCode);
                }
                catch (IllegalArgumentException)
                {
                }


                var fontColor = Color.White;
                var fontColorCode = line.GetLineTextColorCode();

                try
                {
                    fontColor = Color.ParseColor(fontColorCode);
                }
                catch (IllegalArgumentException)
                {
                }


                // The circle is used only when the traffic type asks for it and a fill code is
                // present. Otherwise the number goes into the text label, with the parsed colours
                // as its background and text.
                if ((line.TrafficType?.DrawLineNoInCircle ?? false) && backgroundColorCode != string.Empty)
                {
                    transportContainer.Visibility = ViewStates.Visible;

                    if (string.IsNullOrEmpty(line.GetLineBackgroundColorCode().ShadowColor))
                    {
                        iconBackground.SetImageDrawable (ContextCompat.GetDrawable(context, Resource.Drawable.white_circle_no_border));
                        // This reuses the fill colour parsed above, including its fallback.
                        iconBackground.SetColorFilter(backgroundColor);
                    }    
                    else
                    {

                        // Mutate gives this icon its own copy of the drawable state, so setting
                        // the stroke and fill here does not change the same drawable elsewhere.
                        var drawable = (GradientDrawable)ContextCompat.GetDrawable (context, Resource.Drawable.white_circle_border).Mutate();
                        try
                        {
                            // Draws a 2 pixel ring in the shadow colour. If that code cannot be
                            // parsed, the ring stays as the drawable defines it, and the fill
                            // below is still set.
                            drawable.SetStroke (2, Color.ParseColor(line.GetLineBackgroundColorCode().ShadowColor));
                        }
                        catch (IllegalArgumentException)
                        {
                        }
                        drawable.SetColor (Android.Content.Res.ColorStateList.ValueOf (backgroundColor));

                        iconBackground.SetImageDrawable (drawable);
                    }

                    _numberTextRound.SetTextColor(fontColor);
                }
                else
                {
                    _textLabel.Visibility = ViewStates.Visible;
                    _textLabel.SetBackgroundColor(backgroundColor);
                    _textLabel.SetTextColor(fontColor);
                }
            }
        }
    }
}
