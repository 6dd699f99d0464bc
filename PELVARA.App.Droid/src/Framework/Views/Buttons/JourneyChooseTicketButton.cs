/*
 * A CheckoutButton whose look is driven by a three-value State: no price available, choose a
 * ticket, or call for the trip. Assigning State restyles the inherited card, icon and label in one
 * pass. It sets the background tint, icon image, label text, accessibility description and icon
 * and text colours for that case. The constructor only runs the base setup, so the button keeps
 * its XML-configured look until State is first assigned.
 */
using Android.Content;
using Android.Util;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views.Buttons
{
    public class JourneyChooseTicketButton : CheckoutButton
    {

        /// <summary>
        /// Starts as NoPriceAvailable without running the setter. Reading State before any
        /// assignment therefore reports this value even though its styling has not been applied.
        /// </summary>
        ButtonState _state = ButtonState.NoPriceAvailable;

        public JourneyChooseTicketButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public enum ButtonState
        {
            NoPriceAvailable,
            ChooseTicket,
            CallTrip
        }

        public ButtonState State {
            get => _state;
            set {
                _state = value;
                
                // Every assignment reapplies the whole style, even when the new state equals the
                // old one. In each case the label and ContentDescription get the same string, so
                // screen readers speak what is shown.
                switch (_state)
                {
                    case ButtonState.NoPriceAvailable:
                        _mainContent.SetBackgroundTintColor(Resource.Color.quaternaryColorOpacity);
                        _iconView.SetImageResource(Resource.Drawable.separator_dot);
                        _textView.Text = Strings.ConfirmjourneyinfocardNopriceButton;
                        ContentDescription = Strings.ConfirmjourneyinfocardNopriceButton;
                        _iconView.SetTintColor(Resource.Color.tertiaryColor);
                        _textView.SetTextColor(Resource.Color.tertiaryColor);
                        break;
                    case ButtonState.ChooseTicket:
                        _mainContent.SetBackgroundTintColor(Resource.Color.buttonsForegroundColorOpacity);
                        _iconView.SetImageResource(Resource.Drawable.buyticket);
                        _textView.Text = Strings.ConfirmjourneyinfocardChooseticketButton;
                        ContentDescription = Strings.ConfirmjourneyinfocardChooseticketButton;
                        _iconView.SetTintColor(Resource.Color.buttonsForegroundColor);
                        _textView.SetTextColor(Resource.Color.mainLightTextColor);
                        break;
                    case ButtonState.CallTrip:
                        _mainContent.SetBackgroundTintColor(Resource.Color.buttonsForegroundColorOpacity);
                        _iconView.SetImageResource(Resource.Drawable.phone);
                        _textView.Text = Strings.ConfirmjourneyinfocardChooseticketlocalserviceButton;
                        ContentDescription = Strings.ConfirmjourneyinfocardChooseticketlocalserviceButton;
                        _iconView.SetTintColor(Resource.Color.buttonsForegroundColor);
                        _textView.SetTextColor(Resource.Color.mainLightTextColor);
                        break;
                }
            }
        }
    }
}
