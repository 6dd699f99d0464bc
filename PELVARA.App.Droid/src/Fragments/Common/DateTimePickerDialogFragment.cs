/*
 * A date-and-time picker dialog that also lets the user choose whether the time is a departure or
 * an arrival. The constructor only stores the direction and the search date. SetUpView shows both
 * pickers and, unless they are hidden, the two radio buttons, then loads the stored values into
 * them. Both buttons dismiss the dialog and raise ConfirmSelectionEventHandler with a UTC time and
 * the selected direction.
 */
using System;                      
using Android.App;                 
using Android.Content;             
using Android.OS;                  
using Android.Views;               
using AndroidX.AppCompat.App;      
using AndroidX.Fragment.App;
using Android.Widget;              
using PELVARA.Api.DTO;             
using Journey = PELVARA.Api.DTO.Journey;
using PELVARA.App.Portable;                           
using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Droid.Fragments.Common
{
    public class DateTimePickerDialogFragment : DateTimePickerBase
    {
        bool _hideArrivalAndDepartureButtons;
        Journey.Direction _direction;

        public event EventHandler<DateTimeAndDirectionEventArgs> ConfirmSelectionEventHandler = delegate { };

        public DateTimePickerDialogFragment(Journey.Direction direction, DateTime searchDate, bool hideArrivalAndDepartureButtons = false)
        {
            _hideArrivalAndDepartureButtons = hideArrivalAndDepartureButtons;
            _direction = direction;
            _searchDate = searchDate;
        }

        private Journey.Direction SelectedDirection
        {
            // Anything other than a checked Arrival button counts as Departure, so with the
            // buttons hidden this still returns the direction loaded in SetUpView.
            get => _arrival.Checked ? Journey.Direction.Arrival : Journey.Direction.Departure;
            set
            {
                _direction = value;

                // The radio buttons exist only after OnCreateDialog; before that, only _direction
                // is stored.
                if (_arrival != null && _departure != null)
                {
                    if (value == Journey.Direction.Arrival)
                    {
                        _arrival.Checked = true;
                    }
                    else
                    {
                        _departure.Checked = true;
                    }
                }
            }
        }

        protected override void OnNowClick()
        {
            Dismiss();
            // Now uses the adjusted UTC current time, but keeps the direction the user chose.
            ConfirmSelectionEventHandler?.Invoke(this, new DateTimeAndDirectionEventArgs(Portable.Helpers.TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted, SelectedDirection));
        }

        protected override void OnSelectedTimeClick()
        {
            Dismiss();
            ConfirmSelectionEventHandler?.Invoke(this, new DateTimeAndDirectionEventArgs(SelectedDateTime, SelectedDirection));
        }

        protected override void SetUpView()
        {
            _datePicker.Visibility = ViewStates.Visible;
            _timePicker.Visibility = ViewStates.Visible;

            if (!_hideArrivalAndDepartureButtons)
            {
                _departure.Visibility = ViewStates.Visible;
                _departure.Text = Strings.PickJourneycardDeparturetimeButton;
                _arrival.Visibility = ViewStates.Visible;
                _arrival.Text = Strings.PickJourneycardArrivaltimeButton;
            }

            // Set here and not in the constructor, because the setters reach the pickers and radio
            // buttons only once these exist. The matching radio button is checked even when
            // hidden, and the getter relies on that.
            SelectedDateTime = _searchDate;
            SelectedDirection = _direction;
        }
    }
}
