/*
 * A counter with minus and plus buttons around a number. Each button click first raises its own
 * event, SubEventHandler or AddEventHandler, and then changes Value by one. Every Value assignment
 * redraws the number, raises ValueChangeEventHandler, rebuilds both buttons' accessibility
 * descriptions from Title and announces the new value. Value has no bounds of its own; callers
 * keep it in range through MinusEnabled and PlusEnabled.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Framework.Views.Counters
{
    public class PlusMinusCounter : FrameLayout
    {
        int _value = 0;
        
        ImageButton _minusView;
        TextView _amountView;
        ImageButton _plusView;


        public string Title { get; set; }

        readonly int _step = 1;

        public PlusMinusCounter(Context context, IAttributeSet attrs) : base(context, attrs) {
            this.Clickable = true;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.PlusMinusCounter, this, true);

            _minusView = FindViewById<ImageButton>(Resource.Id.minus);
            _amountView = FindViewById<TextView>(Resource.Id.amount);
            _plusView = FindViewById<ImageButton>(Resource.Id.plus);

            _minusView.Click += OnMinusClick;
            _plusView.Click += OnPlusClick;
        }


        /// <summary>
        /// Each event starts with an empty handler, so raising it works even when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler AddEventHandler = (a,b) => {};

        void OnPlusClick (object sender, EventArgs e)
        {
            // AddEventHandler subscribers run before the increment and still see the old Value.
            // For example, at 2 a handler reads 2, and Value becomes 3 afterwards.
            AddEventHandler?.Invoke(this, null);
            Value += _step;
        }

        public event EventHandler ValueChangeEventHandler = (a,b) => {};
        public event EventHandler SubEventHandler = (a,b) => {};

        void OnMinusClick (object sender, EventArgs e)
        {
            SubEventHandler?.Invoke(this, null);
            Value -= _step;
        }

        public int Value
        {
            get => _value;
            set
            {
                // There is no equality or range check. Assigning the same number again still
                // raises ValueChangeEventHandler and announces it, and minus clicks can go below
                // zero if that button stays enabled.
                _value = value;
                _amountView.Text = _value.ToString();
                ValueChangeEventHandler?.Invoke(this, null);
                // Title is read at assignment time, so it must be set before Value for the
                // descriptions to include it.
                _minusView.ContentDescription = $"{Title}: {Strings.accessibilityCurrentValue}: \'{_value}\'. {Strings.accessibilityDecreaseButtonLabel}";
                _plusView.ContentDescription = $"{Title}: {Strings.accessibilityCurrentValue}: \'{_value}\'. {Strings.accessibilityIncreaseButtonLabel}";
                AnnounceForAccessibility($"{Strings.accessibilityCurrentValue}: {_value}");
            }
        }

        public bool PlusEnabled
        {
            get => _plusView.Enabled;
            set => _plusView.Enabled = value;
        }

        public bool MinusEnabled
        {
            get => _minusView.Enabled;
            set => _minusView.Enabled = value;
        }
    }
}
