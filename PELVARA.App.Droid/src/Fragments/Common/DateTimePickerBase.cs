/*
 * Base dialog fragment for the date, time and date-time pickers. OnCreateDialog inflates one
 * layout that holds a date picker, a 24-hour time picker and departure and arrival radio buttons,
 * and it hides all four. It then calls the subclass's SetUpView, which shows the controls it needs
 * and loads the starting values. The AlertDialog's OK button calls OnSelectedTimeClick and its Now
 * button calls OnNowClick. SelectedDateTime converts between a UTC DateTime and the local date and
 * time shown in the pickers.
 */
using System;                      
using Android.App;                 
using Android.Content;             
using Android.OS;                
using Android.Views;               
using AndroidX.AppCompat.App;      
using AndroidX.Fragment.App;
using Android.Widget; 
using PELVARA.App.Portable;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Droid.Fragments.Common
{
    public abstract class DateTimePickerBase : AndroidX.Fragment.App.DialogFragment
    {
        protected TimePicker _timePicker;
        protected DatePicker _datePicker;
        protected RadioButton _departure;
        protected RadioButton _arrival;
        protected DateTime _searchDate;

        protected abstract void SetUpView();
        protected abstract void OnNowClick();
        protected abstract void OnSelectedTimeClick();
        
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Inflated with no parent; the view is handed to the AlertDialog through SetView.
            View view = Activity.LayoutInflater.Inflate(2131427379, null);

            #pragma warning disable CA1416 // Validate platform compatibility
            _timePicker = view.FindViewById<TimePicker>(2131231432);
            #pragma warning restore CA1416 // Validate platform compatibility

            #pragma warning disable CA1416 // Validate platform compatibility
            _datePicker = view.FindViewById<DatePicker>(2131231428);
            #pragma warning restore CA1416 // Validate platform compatibility

            #pragma warning disable CA1416 // Validate platform compatibility
            _timePicker.SetIs24HourView(Java.Lang.Boolean.True);
            #pragma warning restore CA1416 // Validate platform compatibility

            // Everything starts hidden, so each subclass shows only its own controls in SetUpView.
            _datePicker.Visibility = ViewStates.Gone;
            _timePicker.Visibility = ViewStates.Gone;

            _departure = view.FindViewById<RadioButton>(2131231431);
            _arrival = view.FindViewById<RadioButton>(2131231430);

            _departure.Visibility = ViewStates.Gone;
            _arrival.Visibility = ViewStates.Gone;

            // Must run after the fields are assigned, because subclasses write to the pickers and
            // radio buttons here.
            SetUpView();

            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            builder
                .SetPositiveButton(Strings.SharedOkButton, delegate { OnSelectedTimeClick(); })
                .SetNegativeButton(Strings.SharedNowText, delegate { OnNowClick(); })
                .SetView(view);

            return builder.Create();
        }

        protected DateTime SelectedDateTime 
        { 
            get
            {
                DateTime local;
             
                // TimePicker.Hour and Minute exist from API 23 on; older versions read the
                // CurrentHour and CurrentMinute Integer properties instead.
                if ((int)Build.VERSION.SdkInt < 23)
                {
                    // DatePicker months are zero-based, hence Month + 1, and seconds are always
                    // zero. Reading this property before OnCreateDialog throws, because the
                    // pickers are still null.
                    local = new DateTime(
                        _datePicker.Year, 
                        _datePicker.Month + 1, 
                        _datePicker.DayOfMonth, 
                        _timePicker.CurrentHour.IntValue(), 
                        _timePicker.CurrentMinute.IntValue(), 0, DateTimeKind.Local);
                }
                else
                {
                    local = new DateTime(
                        _datePicker.Year, 
                        _datePicker.Month + 1, 
                        _datePicker.DayOfMonth, 
                        _timePicker.Hour, 
                        _timePicker.Minute, 0, DateTimeKind.Local);
                }
                // Local time becomes UTC, so 08:30 picked at UTC+2 is returned as 06:30 UTC.
                return local.ToUniversalTime();
            }
            set
            {
                _searchDate = value;

                // Before the dialog exists, only _searchDate is stored, so the value can be set in
                // a constructor and shown later.
                if (_timePicker != null)
                {
                    // Converted back to local time, so the pickers show the same wall-clock time
                    // the getter reads. UpdateDate takes a zero-based month, hence Month - 1.
                    var values = value.ToLocalTime();
                    if ((int) Build.VERSION.SdkInt < 23)
                    {
                        _timePicker.CurrentHour = Java.Lang.Integer.ValueOf(values.TimeOfDay.Hours);
                        _timePicker.CurrentMinute = Java.Lang.Integer.ValueOf(values.TimeOfDay.Minutes);
                    }
                    else
                    {
                        _timePicker.Hour = values.TimeOfDay.Hours;
                        _timePicker.Minute = values.TimeOfDay.Minutes;
                    }
                    
                    _datePicker.UpdateDate(values.Year, values.Month - 1, values.Day);
                }
            }
        }

    }
}
