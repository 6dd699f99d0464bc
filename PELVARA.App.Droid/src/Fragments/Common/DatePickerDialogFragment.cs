/*
 * A date-only picker dialog built on DateTimePickerBase. It shows just the date picker, limited to
 * a minimum and a maximum date, and reports the chosen day as local midnight in UTC. The OK and
 * Now buttons only record a date and dismiss. The event is raised from OnDismiss, after the dialog
 * has closed, and then the recorded date is cleared.
 */
using System;                      
using Android.App;                 
using Android.Content;             
using Android.OS;                  
using Android.Views;               
using AndroidX.AppCompat.App;      
using AndroidX.Fragment.App;
using Android.Widget;              
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Fragments.Common
{
    public class DatePickerDialogFragment : DateTimePickerBase
    {
        DateTime _minDate;
        DateTime _maxDate;
        DateTime? _confirmedDate;

        public event EventHandler<DateTime> ConfirmSelectionEventHandler = delegate { };

        public DatePickerDialogFragment(DateTime searchDate, DateTime minDate, DateTime maxDate)
        {
            _searchDate = searchDate;
            _minDate = minDate;
            _maxDate = maxDate;
            // The views do not exist yet, so the base setter only stores _searchDate; SetUpView
            // shows it later.
            SelectedDateTime = _searchDate;
        }

        protected override void SetUpView()
        {
            // DatePicker limits are in milliseconds, and ToTotalMilliSeconds turns the DateTime
            // bounds into that form.
            _datePicker.MinDate = _minDate.ToTotalMilliSeconds();
            _datePicker.MaxDate = _maxDate.ToTotalMilliSeconds();

            // Show the stored search date (months are zero-based in the DatePicker).
            var searchDate = _searchDate.ToLocalTime();
            _datePicker.UpdateDate(searchDate.Year, searchDate.Month - 1, searchDate.Day);

            _datePicker.Visibility = ViewStates.Visible;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Reports the confirmed day as local midnight in UTC, so the time picker's value does
            // not leak into the result. A cancelled dialog reports nothing.
            if (_confirmedDate.HasValue)
                ConfirmSelectionEventHandler?.Invoke(this, _confirmedDate.Value);
            // Cleared after every dismiss, so a confirmed date is reported only once; a later
            // cancel of the same fragment sends nothing.
            _confirmedDate = null;
        }

        protected override void OnNowClick()
        {
            // Takes the adjusted UTC now from TimeDifferenceHelper, so the date on screen is
            // ignored.
            _confirmedDate = TimeDifferenceHelper.Instance.GetDateTimeUtcNowAdjusted.LocalMidnightAsUtcDate();
            Dismiss();
        }

        protected override void OnSelectedTimeClick()
        {
            _confirmedDate = SelectedDateTime.LocalMidnightAsUtcDate();
            Dismiss();
        }
    }
}
