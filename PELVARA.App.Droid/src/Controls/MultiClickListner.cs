/*
 * Runs an action once a view gets a set number of touch-downs within a time window that opens at
 * the first tap. OnTouch counts each Down event. A delayed handler callback clears the count when
 * the window ends, and reaching the tap target runs the action and starts the count again.
 */
using System;

namespace PELVARA.App.Droid.Controls
{
    public class MultiClickListner : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        private int _delay;
        private Action _action;
        private int _taps;

        private int _counter = 0;
        private Android.OS.Handler _handler;

        public MultiClickListner(Action action, int taps = 10, int delay = 2000)
        {
            _action = action;
            _taps = taps;
            _delay = delay;
        }

        public bool OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
        {
            // Only Down counts as a tap, but every other event is still consumed by returning
            // true.
            if (e.Action != Android.Views.MotionEventActions.Down) return true;

            _counter++;

            if (_handler == null)
            {
                _handler = new Android.OS.Handler();
                // The window is timed from the first tap, not the last: with the defaults, ten
                // downs must land within 2000 ms of the first one.
                _handler.PostDelayed(() =>
                {
                    _counter = 0;
                    _handler.Dispose();
                    _handler = null;
                }, _delay);
            }

            if (_counter >= _taps)
            {
                _counter = 0;
                _action();
            }
            
            return true;
        }
    }
}
