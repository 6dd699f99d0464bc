/*
 * Row holder for one line-watcher subscription. Bind takes a FavoriteLineWatcher, looks up every
 * row view, writes day letters, times and accessibility descriptions, then paints the row as
 * enabled or disabled. The seven day toggles flip the bound watcher's weekday flags directly, and
 * only while it is active. Enable and Disable set its Active flag and redraw. UpdateButtons is the
 * single place that maps each weekday flag to a background and text colour. Start-time, end-time
 * and delete clicks are not handled here but passed to listeners through the three public events.
 */
using Android;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Linq;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class LineWatcherViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Root item view; every lookup in Bind searches inside it.
        /// </summary>
        private readonly View _view;
        
        private LinearLayout _mondayButton;
        private LinearLayout _tuesdayButton;
        private LinearLayout _wednesdayButton;
        private LinearLayout _thursdayButton;
        private LinearLayout _fridayButton;
        private LinearLayout _saturdayButton;
        private LinearLayout _sundayButton;
        private LinearLayout _startTimeButton;
        private LinearLayout _endTimeButton;
        private LinearLayout _timeButtonLayout;
        
        private TextView _mondayButtonTextView;
        private TextView _tuesdayButtonTextView;
        private TextView _wednesdayButtonTextView;
        private TextView _thursdayButtonTextView;
        private TextView _fridayButtonTextView;
        private TextView _saturdayButtonTextView;
        private TextView _sundayButtonTextView;
        
        private ImageView _deleteButton;
        private RadioButton _enabledRadioButton;
        private RadioButton _disabledRadioButton;
        private TextView _startTimeLabel;
        private TextView _endTimeLabel;

        /// <summary>
        /// One-based row number for spoken text, e.g. adapter position 0 is read as row 1.
        /// </summary>
        private int ListPosition => AdapterPosition + 1;

        /// <summary>
        /// These two start with an empty delegate, so OnStartTimeEdit and OnEndTimeEdit can call
        /// Invoke without a null check even when nobody has subscribed.
        /// </summary>
        public event EventHandler<LineWatcherEventArgs> EditEndTimeClickEventHandler = delegate { };
        public event EventHandler<LineWatcherEventArgs> EditStartTimeClickEventHandler = delegate { };
        public event EventHandler<int> DeleteClickEventHandler = delegate { };
        
        /// <summary>
        /// Starts as an empty watcher so the field is not null before the first Bind; Bind replaces
        /// it with the caller's object, and later toggles write to that object.
        /// </summary>
        private FavoriteLineWatcher _favoriteLineWatcher = new FavoriteLineWatcher();

        public LineWatcherViewHolder(View view) : base(view)
        {
            _view = view;
        }

        /// <summary>
        /// Views are looked up again on every call instead of once in the constructor, and the
        /// order of steps matters: the field takes the watcher before the day descriptions are
        /// built, and events are rebound before Enable or Disable paints the row.
        /// </summary>
        public void Bind(FavoriteLineWatcher watcher)
        {
            // Assigned first because CreateContentDescriptionForDay reads each day's on/off state
            // from this field.
            _favoriteLineWatcher = watcher;

            _mondayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_monday_button);
            _tuesdayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_tuesday_button);
            _wednesdayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_wednesday_button);
            _thursdayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_thursday_button);
            _fridayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_friday_button);
            _saturdayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_saturday_button);
            _sundayButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_sunday_button);

            // Each description carries that day's current on/off state, so descriptions are
            // rebuilt on every Bind and again for a day whenever it is toggled.
            _mondayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Monday);
            _tuesdayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Tuesday);
            _wednesdayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Wednesday);
            _thursdayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Thursday);
            _fridayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Friday);
            _saturdayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Saturday);
            _sundayButton.ContentDescription = CreateContentDescriptionForDay(DayOfWeek.Sunday);

            _mondayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_monday_textView);
            // Day buttons show only the first character of the localised short day name, e.g. a
            // short name of "Mon" gives "M".
            _mondayButtonTextView.Text = DayOfWeek.Monday.ToLocalShortString().First().ToString();
            _tuesdayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_tuesday_textView);
            _tuesdayButtonTextView.Text = DayOfWeek.Tuesday.ToLocalShortString().First().ToString();
            _wednesdayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_wednesday_textView);
            _wednesdayButtonTextView.Text = DayOfWeek.Wednesday.ToLocalShortString().First().ToString();
            _thursdayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_thursday_textView);
            _thursdayButtonTextView.Text = DayOfWeek.Thursday.ToLocalShortString().First().ToString();
            _fridayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_friday_textView);
            _fridayButtonTextView.Text = DayOfWeek.Friday.ToLocalShortString().First().ToString();
            _saturdayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_saturday_textView);
            _saturdayButtonTextView.Text = DayOfWeek.Saturday.ToLocalShortString().First().ToString();
            _sundayButtonTextView = _view.FindViewById<TextView>(Resource.Id.lw_sunday_textView);
            _sundayButtonTextView.Text = DayOfWeek.Sunday.ToLocalShortString().First().ToString();

            _timeButtonLayout = _view.FindViewById<LinearLayout>(Resource.Id.lw_time_buttons_layout);
            _startTimeButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_start_time_button);
            _endTimeButton = _view.FindViewById<LinearLayout>(Resource.Id.lw_end_time_button);

            _deleteButton = _view.FindViewById<ImageView>(Resource.Id.lw_delete_button);
            // Names the row by its one-based position, e.g. the third row (adapter position 2)
            // puts 3 into the formatted string.
            _deleteButton.ContentDescription = string.Format(Strings.accessibilityRemoveSubscription, ListPosition);

            _enabledRadioButton = _view.FindViewById<RadioButton>(Resource.Id.lw_on_radiobutton);
            _disabledRadioButton = _view.FindViewById<RadioButton>(Resource.Id.lw_off_radiobutton);

            _enabledRadioButton.Click += OnEnableClick;
            _enabledRadioButton.ContentDescription = Portable.Strings.accessibilitySubscriptionOn;
            _enabledRadioButton.Text = Portable.Strings.SharedOnText;
            _disabledRadioButton.Click += OnDisableClick;
            _disabledRadioButton.ContentDescription = Portable.Strings.accessibilitySubscriptionOff;
            _disabledRadioButton.Text = Portable.Strings.SharedOffText;

            _startTimeLabel = _view.FindViewById<TextView>(Resource.Id.lw_start_time_textView);
            _endTimeLabel = _view.FindViewById<TextView>(Resource.Id.lw_end_time_textView);

            // Times are shown in local short form, and each time button's description repeats its
            // label with the visible text, as "<From>: <time>".
            _startTimeLabel.Text = watcher.From.ToLocalShortString();
            _startTimeButton.ContentDescription = Strings.SharedFromLabel + ": " + _startTimeLabel.Text;

            _endTimeLabel.Text = watcher.To.ToLocalShortString();
            _endTimeButton.ContentDescription = Strings.SharedToLabel + ": " + _endTimeLabel.Text;

            // Removing the handlers before adding them keeps one subscription per view when the
            // same holder is bound again; removing a handler that was never added has no effect.
            UnbindHolderEvents();
            BindHolderEvents();

            // Active rows get full opacity and per-day backgrounds; inactive rows are dimmed and
            // have their day backgrounds cleared.
            if (_favoriteLineWatcher.Active)
            {
                Enable();
                UpdateButtons();
            }
            else
            {
                Disable();
            }
        }

        /// <summary>
        /// Builds the spoken text for one day from the localised day name and the bound watcher's
        /// flag for that day, so it must run after the flag has its current value.
        /// </summary>
        private string CreateContentDescriptionForDay(DayOfWeek dayOfWeek)
        {
            string description = string.Empty;
            bool value = false;
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    description = Strings.dayMonday;
                    value = _favoriteLineWatcher.Monday;
                    break;
                case DayOfWeek.Tuesday:
                    description = Strings.dayTuesday;
                    value = _favoriteLineWatcher.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    description = Strings.dayWednesday;
                    value = _favoriteLineWatcher.Wednesday;
                    break;
                case DayOfWeek.Thursday:
                    description = Strings.dayThursday;
                    value = _favoriteLineWatcher.Thursday;
                    break;
                case DayOfWeek.Friday:
                    description = Strings.dayFriday;
                    value = _favoriteLineWatcher.Friday;
                    break;
                case DayOfWeek.Saturday:
                    description = Strings.daySaturday;
                    value = _favoriteLineWatcher.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    description = Strings.daySunday;
                    value = _favoriteLineWatcher.Sunday;
                    break;
            }

            // For example, a Monday flag of true gives "<Monday>: <current value>: <On>", with
            // each part taken from the localised strings.
            return $"{description}: {Strings.accessibilityCurrentValue}: {(value ? Strings.SharedOnText : Strings.SharedOffText)}";
        }

        /// <summary>
        /// Passes the zero-based adapter position, unlike ListPosition, then announces the removal;
        /// removing the row itself is left to the listener.
        /// </summary>
        private void OnDeleteClick(object sender, EventArgs e)
        {
            DeleteClickEventHandler?.Invoke(this, AdapterPosition);
            _view.AnnounceForAccessibility(Strings.accessibilitySubscriptionRemoved);
        }

        /// <summary>
        /// Radio button clicks only change the watcher's Active flag and the row's look; no event
        /// is raised to listeners.
        /// </summary>
        private void OnEnableClick(object sender, EventArgs e)
        {
            Enable();
        }

        private void OnDisableClick(object sender, EventArgs e)
        {
            Disable();
        }

        /// <summary>
        /// Marks the watcher active, checks On and unchecks Off, and restores full opacity;
        /// UpdateButtons puts back the day backgrounds that Disable cleared.
        /// </summary>
        private void Enable()
        {
            _favoriteLineWatcher.Active = true;
            _enabledRadioButton.Checked = true;
            _disabledRadioButton.Checked = false;
            UpdateButtons();
            _timeButtonLayout.Alpha = 1f;
            _mondayButton.Alpha = 1f;
            _tuesdayButton.Alpha = 1f;
            _wednesdayButton.Alpha = 1f;
            _thursdayButton.Alpha = 1f;
            _fridayButton.Alpha = 1f;
            _saturdayButton.Alpha = 1f;
            _sundayButton.Alpha = 1f;
        }

        /// <summary>
        /// Marks the watcher inactive, checks Off, removes every day background (resource 0 clears
        /// it) and dims the day and time controls to a quarter of full opacity. The weekday flags
        /// themselves are kept, so a later Enable shows the same selection again.
        /// </summary>
        private void Disable()
        {
            _favoriteLineWatcher.Active = false;
            _disabledRadioButton.Checked = true;
            _enabledRadioButton.Checked = false;
            _mondayButton.SetBackgroundResource(0);
            _tuesdayButton.SetBackgroundResource(0);
            _wednesdayButton.SetBackgroundResource(0);
            _thursdayButton.SetBackgroundResource(0);
            _fridayButton.SetBackgroundResource(0);
            _saturdayButton.SetBackgroundResource(0);
            _sundayButton.SetBackgroundResource(0);
            _timeButtonLayout.Alpha = 0.25f;
            _mondayButton.Alpha = 0.25f;
            _tuesdayButton.Alpha = 0.25f;
            _wednesdayButton.Alpha = 0.25f;
            _thursdayButton.Alpha = 0.25f;
            _fridayButton.Alpha = 0.25f;
            _saturdayButton.Alpha = 0.25f;
            _sundayButton.Alpha = 0.25f;
        }

        /// <summary>
        /// Attaches the day, time and delete handlers; UnbindHolderEvents must remove exactly the
        /// same set.
        /// </summary>
        private void BindHolderEvents()
        {
            _mondayButton.Click += OnDayButtonClick;
            _tuesdayButton.Click += OnDayButtonClick;
            _wednesdayButton.Click += OnDayButtonClick;
            _thursdayButton.Click += OnDayButtonClick;
            _fridayButton.Click += OnDayButtonClick;
            _saturdayButton.Click += OnDayButtonClick;
            _sundayButton.Click += OnDayButtonClick;
            _startTimeButton.Click += OnStartTimeEdit;
            _endTimeButton.Click += OnEndTimeEdit;
            _deleteButton.Click += OnDeleteClick;
        }

        /// <summary>
        /// Finds the clicked weekday by the button's view id, toggles that flag on the bound
        /// watcher, announces the new state and redraws all days. Clicks on an inactive row do
        /// nothing.
        /// </summary>
        private void OnDayButtonClick(object sender, EventArgs e)
        {
            if (!_favoriteLineWatcher.Active)
            {
                return;
            }

            // The cast holds because only the seven day LinearLayouts subscribe this handler.
            var button = (LinearLayout)sender;
            switch (button.Id)
            {
                case Resource.Id.lw_monday_button:
                    _favoriteLineWatcher.Monday = !_favoriteLineWatcher.Monday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Monday);
                    break;
                case Resource.Id.lw_tuesday_button:
                    _favoriteLineWatcher.Tuesday = !_favoriteLineWatcher.Tuesday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Tuesday);
                    break;
                case Resource.Id.lw_wednesday_button:
                    _favoriteLineWatcher.Wednesday = !_favoriteLineWatcher.Wednesday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Wednesday);
                    break;
                case Resource.Id.lw_thursday_button:
                    _favoriteLineWatcher.Thursday = !_favoriteLineWatcher.Thursday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Thursday);
                    break;
                case Resource.Id.lw_friday_button:
                    _favoriteLineWatcher.Friday = !_favoriteLineWatcher.Friday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Friday);
                    break;
                case Resource.Id.lw_saturday_button:
                    _favoriteLineWatcher.Saturday = !_favoriteLineWatcher.Saturday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Saturday);
                    break;
                case Resource.Id.lw_sunday_button:
                    _favoriteLineWatcher.Sunday = !_favoriteLineWatcher.Sunday;
                    UpdateAndAnnounceContentDescription(DayOfWeek.Sunday);
                    break;
            }
            // Runs after every click that passes the guard and redraws all seven days from their
            // flags.
            UpdateButtons();
        }

        /// <summary>
        /// Runs after the flag has changed, so the announcement speaks the new state. It also
        /// stores the text on the matching button, so later focus on that button reads the same
        /// words.
        /// </summary>
        private void UpdateAndAnnounceContentDescription(DayOfWeek updatedWeekDay)
        {
            string updatedDescription = CreateContentDescriptionForDay(updatedWeekDay);
            _view.AnnounceForAccessibility(updatedDescription);

            switch (updatedWeekDay)
            {
                case DayOfWeek.Monday:
                    _mondayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Tuesday:
                    _tuesdayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Wednesday:
                    _wednesdayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Thursday:
                    _thursdayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Friday:
                    _fridayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Saturday:
                    _saturdayButton.ContentDescription = updatedDescription;
                    break;
                case DayOfWeek.Sunday:
                    _sundayButton.ContentDescription = updatedDescription;
                    break;
            }
        }

        /// <summary>
        /// Mirror of BindHolderEvents; a handler left out here would fire twice after the holder is
        /// bound again.
        /// </summary>
        private void UnbindHolderEvents()
        {
            _mondayButton.Click -= OnDayButtonClick;
            _tuesdayButton.Click -= OnDayButtonClick;
            _wednesdayButton.Click -= OnDayButtonClick;
            _thursdayButton.Click -= OnDayButtonClick;
            _fridayButton.Click -= OnDayButtonClick;
            _saturdayButton.Click -= OnDayButtonClick;
            _sundayButton.Click -= OnDayButtonClick;
            _startTimeButton.Click -= OnStartTimeEdit;
            _endTimeButton.Click -= OnEndTimeEdit;
            _deleteButton.Click -= OnDeleteClick;
        }

        /// <summary>
        /// Ignored while inactive, to match the dimmed look; otherwise the listener gets the
        /// watcher and the zero-based position so it can edit the start time.
        /// </summary>
        private void OnStartTimeEdit(object sender, EventArgs e)
        {
            if (!_favoriteLineWatcher.Active)
            {
                return;
            }
            EditStartTimeClickEventHandler.Invoke(this, GetWatcherArgs());
        }

        /// <summary>
        /// Same guard and arguments as OnStartTimeEdit, but raises the end-time event.
        /// </summary>
        private void OnEndTimeEdit(object sender, EventArgs e)
        {
            if (!_favoriteLineWatcher.Active)
            {
                return;
            }
            EditEndTimeClickEventHandler.Invoke(this, GetWatcherArgs());
        }

        /// <summary>
        /// Pairs the bound watcher with the zero-based adapter position read at the moment of the
        /// click.
        /// </summary>
        private LineWatcherEventArgs GetWatcherArgs()
        {
            return new LineWatcherEventArgs(_favoriteLineWatcher, AdapterPosition);
        }

        /// <summary>
        /// Selected days get the activated background and the urban_night text colour; unselected
        /// days get the border background and urban_sunrise. Colours are resolved through the
        /// application context, not the view's own context.
        /// </summary>
        private void UpdateButtons()
        {
            _mondayButton.SetBackgroundResource(_favoriteLineWatcher.Monday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _tuesdayButton.SetBackgroundResource(_favoriteLineWatcher.Tuesday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _wednesdayButton.SetBackgroundResource(_favoriteLineWatcher.Wednesday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _thursdayButton.SetBackgroundResource(_favoriteLineWatcher.Thursday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _fridayButton.SetBackgroundResource(_favoriteLineWatcher.Friday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _saturdayButton.SetBackgroundResource(_favoriteLineWatcher.Saturday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _sundayButton.SetBackgroundResource(_favoriteLineWatcher.Sunday
                ? Resource.Drawable.lw_weekday_background_activated
                : Resource.Drawable.lw_weekday_border);

            _mondayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Monday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _tuesdayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Tuesday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _wednesdayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Wednesday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _thursdayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Thursday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _fridayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Friday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _saturdayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Saturday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));

            _sundayButtonTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(_favoriteLineWatcher.Sunday
                ? Resource.Color.urban_night
                : Resource.Color.urban_sunrise))));
        }
    }
}
