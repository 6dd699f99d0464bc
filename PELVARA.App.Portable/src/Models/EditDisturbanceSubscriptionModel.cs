using System;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;

namespace PELVARA.App.Portable.Models
{
    /// <summary>
    /// Used in EditDisturbanceSubscriptionView to keep track of the data in the different Bindings.
    /// </summary>
    public class EditDisturbanceSubscriptionModel : IValidatable
    {
        /// <summary>
        /// Alert settings for one subscription, backing the edit view's bindings.
        /// </summary>
        private TimeSpan _startTime;
        private TimeSpan _endTime;
        private readonly bool _isTimeRestricted = Constants.Instance.IsDisturbanceSubscriptionTimeRestricted;
        private readonly TimeSpan _minTime = Constants.Instance.DisturbanceSubscriptionMinTime;
        private readonly TimeSpan _maxTime = Constants.Instance.DisturbanceSubscriptionMaxTime;

        /// <summary>
        /// Creates a new model with default values
        /// </summary>
        public EditDisturbanceSubscriptionModel()
        {
            Active = true;
            // With time restriction on, the defaults span the whole allowed window instead of
            // 08:00 to 17:00.
            StartTime = _isTimeRestricted ? _minTime : new TimeSpan(08, 00, 00);
            EndTime = _isTimeRestricted ? _maxTime : new TimeSpan(17, 00, 00);
            Monday = true;
            Tuesday = true;
            Wednesday = true;
            Thursday = true;
            Friday = true;
            Saturday = false;
            Sunday = false;
        }

        /// <summary>
        /// The ID of the DisturbanceSubscription being edited
        /// </summary>
        public int DisturbanceSubscriptionId { get; set; }

        /// <summary>
        /// Whether or not the subscription is active
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// The <see cref="DisturbanceSubscriptionLine"/> selected
        /// </summary>
        public DisturbanceSubscriptionLine Line { get; set; }

        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                // An out-of-range start is clamped to the minimum, not to the nearest bound, so a
                // start above the maximum also becomes the minimum.
                if (_isTimeRestricted && (value < _minTime || value > _maxTime))
                    _startTime = _minTime;
                else
                    _startTime = value;
            }
        }

        public TimeSpan EndTime
        {
            get => _endTime;
            set
            {
                // An out-of-range end always becomes the maximum, even when it lies below the
                // minimum.
                if (_isTimeRestricted && (value < _minTime || value > _maxTime))
                    _endTime = _maxTime;
                else
                    _endTime = value;
            }
        }

        /// <summary>
        /// Whether or not the disturbances should be delivered on mondays
        /// </summary>
        public bool Monday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on tuesdays
        /// </summary>
        public bool Tuesday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on wednesdays
        /// </summary>
        public bool Wednesday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on thursdays
        /// </summary>
        public bool Thursday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on fridays
        /// </summary>
        public bool Friday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on saturdays
        /// </summary>
        public bool Saturday { get; set; }

        /// <summary>
        /// Whether or not the disturbances should be delivered on sundays
        /// </summary>
        public bool Sunday { get; set; }

        /// <summary>
        /// Sets all properties to match the given <see cref="DisturbanceSubscription"/>
        /// </summary>
        /// <param name="disturbanceSubscription"></param>
        public void Update(DisturbanceSubscription disturbanceSubscription)
        {
            DisturbanceSubscriptionId = disturbanceSubscription.Id;
            Active = disturbanceSubscription.Active;
            // Stored times pass through the same clamping setters, so a loaded subscription can
            // come back changed.
            StartTime = disturbanceSubscription.StartTime;
            EndTime = disturbanceSubscription.EndTime;
            // Only the first line of the subscription is kept; if there are none, Line is null and
            // Validate rejects it.
            Line = disturbanceSubscription.Lines.FirstOrDefault();
            Monday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Monday);
            Tuesday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Tuesday);
            Wednesday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Wednesday);
            Thursday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Thursday);
            Friday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Friday);
            Saturday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Saturday);
            Sunday = disturbanceSubscription.IsSubscribedToDay(DayOfWeek.Sunday);
        }

        /// <summary>
        /// Checks if the data in the model is considered valid 
        /// </summary>
        public bool Validate()
        {
            if (Line == null)
            {
                throw new ValidationException(ValidationError.NoLineSelected);
            }

            // Equal start and end times are allowed. A window that crosses midnight, such as 22:00
            // to 02:00, is rejected.
            if (StartTime > EndTime)
            {
                throw new ValidationException(ValidationError.StartAfterStop);
            }
            return true;
        }
    }
}
