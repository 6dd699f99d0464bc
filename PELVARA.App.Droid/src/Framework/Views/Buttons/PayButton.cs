/*
 * A clickable pay button whose label is the pay text followed by a formatted price; a spinner
 * replaces the label while Loading is true. Setting Price rebuilds the label. When the button is
 * enabled and the price is positive, it also announces the new price to accessibility services.
 * Enabled swaps the card background and announces when the button turns from enabled to disabled
 * outside loading. The constructor inflates the layout, shows the label for a price of zero and
 * leaves the button disabled.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class PayButton : LinearLayout
    {
        LinearLayout _mainContent;
        TextView _textView;
        ProgressBar _spinner;

        int _price;
        bool _loading;

        public string ButtonText
        {
            get => _textView.Text;
            set => _textView.Text = value;
        }

        public int Price
        {
            get => _price;
            set
            {
                _price = value;
                // This overwrites any text set through ButtonText. For example, a price of 0 still
                // produces the label, but the announcement below is skipped.
                _textView.Text = $"{Strings.BuyticketcardPayButton} {_price.ToDisplayPriceWithCurrency(false, false)}";

                if (Enabled && _price > 0)
                    AnnounceForAccessibility(string.Format(Strings.accessibilityCurrentPrice, _price.ToDisplayPriceWithCurrency(false, false)));
            }
        }

        public bool Loading
        {
            get => _loading;
            set
            {
                // Only a real change touches the views. While loading, the label collapses with
                // Gone. When loading ends, the spinner becomes Invisible, so it keeps its layout
                // space, and the label returns.
                if (_loading != value)
                {
                    if (value)
                    {
                        _spinner.Visibility = ViewStates.Visible;
                        _textView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _spinner.Visibility = ViewStates.Invisible;
                        _textView.Visibility = ViewStates.Visible;
                    }
                    _loading = value;
                }
            }
        }
        
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // This check runs before base.Enabled changes, so Enabled still holds the old
                // state. Only a change from enabled to disabled while not loading is announced;
                // disabling during loading stays silent.
                if(Enabled && !value && !Loading)
                    AnnounceForAccessibility(Strings.accessibilityPaybuttonDisabled);
                
                base.Enabled = value;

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

        

        public PayButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.PayTicketButton, this, true);

            _mainContent = FindViewById<LinearLayout>(Resource.Id.mainContent);
            _textView = FindViewById<TextView>(Resource.Id.textView);
            _textView.Text = $"{Strings.BuyticketcardPayButton} {_price.ToDisplayPriceWithCurrency(false, false)}";

            _spinner = FindViewById<ProgressBar>(Resource.Id.spinner);
            Loading = false;
            Enabled = false;
        }
    }
}
