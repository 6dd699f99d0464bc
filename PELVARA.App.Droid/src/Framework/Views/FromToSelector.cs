/*
 * A from/to pair of tappable text fields with labels and an optional swap button between them. The
 * constructor inflates the layout and fills the labels from shared strings. It routes clicks on
 * the from field, the to field and the swap icon to the public FromClicked, ToClicked and
 * SwapClicked handlers. FromText and ToText set each field's text along with an accessibility
 * description that starts with the matching label. HideSwapButton and HideBorders restyle the
 * control.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable;
using Xamarin.Google.Android.Material.TextField;
using EventHandler = System.EventHandler;

namespace PELVARA.App.Droid.Framework.Views
{
    public class FromToSelector : LinearLayout
    {
        TextView _fromLabelTextView;
        TextView _toLabelTextView;
        TextView _fromTextView;
        TextView _toTextView;
        ImageView _swapImageView;
        FrameLayout _swapConatainer;

        /// <summary>
        /// These are public delegate fields, not events, so a caller can replace or clear them
        /// directly. SwapClicked and FromClicked start null, while ToClicked starts with an empty
        /// handler; the click forwarders below handle both.
        /// </summary>
        public EventHandler SwapClicked;
        public EventHandler FromClicked;
        
        public bool HideSwapButton
        {
            // The getter reads only the image's visibility. The setter also hides or shows the
            // container, so no empty slot remains.
            get => _swapImageView.Visibility == ViewStates.Gone;
            set
            {
                _swapImageView.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
                _swapConatainer.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
            }

        }

        public bool HideBorders
        {
            // This reports the state of the from field only. The setter changes both fields
            // together, so they match as long as only this property changes their backgrounds.
            get => _fromTextView.Background is null;
            set
            {
                if (value)
                {
                    _fromTextView.Background = null;
                    _toTextView.Background = null;
                }
                else
                {
                    _fromTextView.SetBackgroundResource(Resource.Drawable.SearchCardBackground);
                    _toTextView.SetBackgroundResource(Resource.Drawable.SearchCardBackground);
                }
            }

        }
        public EventHandler ToClicked = (a, b) => {};


        public FromToSelector(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.FromToSelector, this, true);
            this.Clickable = false;
            _fromLabelTextView = FindViewById<TextView>(Resource.Id.fromLabelTextView);
            _fromLabelTextView.Text = Strings.SharedFromLabel;
            _fromTextView = FindViewById<TextView>(Resource.Id.fromTextView);
            _fromTextView.Click += FromTextViewClick;
            _toLabelTextView = FindViewById<TextView>(Resource.Id.toLabelTextView);
            _toLabelTextView.Text = Strings.SharedToLabel;
            _toTextView = FindViewById<TextView>(Resource.Id.toTextView);
            _toTextView.Click += ToTextViewClick;
            _swapConatainer = FindViewById<FrameLayout>(Resource.Id.swapContainer);
            _swapImageView = FindViewById<ImageView>(Resource.Id.swapImageView);
            _swapImageView.ContentDescription = Strings.accessibilityChangeDirectionLabel;
            _swapImageView.Click += SwapImageViewClick;
        }

        /// <summary>
        /// The sender passed on is the inner view that was tapped, not this selector.
        /// </summary>
        void FromTextViewClick(object sender, EventArgs e) => FromClicked?.Invoke(sender, e);
        void ToTextViewClick(object sender, EventArgs e) => ToClicked?.Invoke(sender, e);
        void SwapImageViewClick(object sender, EventArgs e) => SwapClicked?.Invoke(sender, e);
        
        public string FromText
        {
            get => _fromTextView.Text;
            set
            {
                // For example, a value of Central gives a description made of the from label, a
                // colon and Central, so screen readers name the field together with its content.
                _fromTextView.ContentDescription =$"{Strings.SharedFromLabel}: {value}";
                _fromTextView.Text = value;
            }
        }

        public string ToText
        {
            get => _toTextView.Text;
            set
            {
                _toTextView.ContentDescription = $"{Strings.SharedToLabel}: {value}";
                _toTextView.Text = value;
            }
        }
    }
}
