/*
 * A time-only picker dialog built on DateTimePickerBase that reports a time of day as a TimeSpan.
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
    public class TimePickerDialogFragment : DateTimePickerBase
    {
        TimeSpan _initialTime;

        public event EventHandler<TimeSpan> ConfirmSelectionEventHandler = delegate { };

        public TimePickerDialogFragment(TimeSpan initialTime)
        {
            _initialTime = initialTime;
        }

        protected override void SetUpView()
        {
            _timePicker.Visibility = ViewStates.Visible;
            // The starting TimeSpan is turned into a DateTime, so the base setter can load its
            // hour and minute into the time picker.
            SelectedDateTime = _initialTime.ToLocalTime();
        }

        protected override void OnSelectedTimeClick()
        {
            Dismiss();
            // SelectedDateTime is in UTC, so the reported TimeOfDay is a UTC time of day, as with
            // the Now button: 09:15 picked at UTC+1 is reported as 08:15.
            ConfirmSelectionEventHandler?.Invoke(this, SelectedDateTime.TimeOfDay);
        }

        protected override void OnNowClick()
        {
            Dismiss();
            ConfirmSelectionEventHandler?.Invoke(this, Portable.Helpers.TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.TimeOfDay);
        }
    }
}
