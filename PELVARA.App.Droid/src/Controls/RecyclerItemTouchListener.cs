/*
 * Turns raw touches on a RecyclerView into item click and long-press callbacks.
 * OnInterceptTouchEvent records the child view under each touch and its adapter position, then
 * feeds the event to a GestureDetector. The detector's RecycleGestureListener reads that recorded
 * state and forwards taps to IOnItemClickListener. Every event is also raised through Touch, and
 * interception is never claimed, so scrolling and child views keep working.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Controls
{
    public class RecyclerItemTouchListener : Java.Lang.Object, RecyclerView.IOnItemTouchListener
    {
        readonly GestureDetector _gestureDetector = null;
        readonly IOnItemClickListener _listener = null;
        private View _currentlyActiveView;
        private int _currentlyActivePosition;

        public RecyclerItemTouchListener(Context context, IOnItemClickListener listener)
        {
            _listener = listener;
            _gestureDetector = new GestureDetector(context, new RecycleGestureListener(this));
        }
        
        public class RecycleGestureListener : GestureDetector.SimpleOnGestureListener
        {
            readonly RecyclerItemTouchListener _listener;

            public RecycleGestureListener(RecyclerItemTouchListener listener)
            {
                _listener = listener; 
            }

            public override bool OnSingleTapUp(MotionEvent e)
            {
                // Nothing is reported when the touch landed outside any child or no listener was
                // given; true is returned only when a click was delivered.
                if (_listener._currentlyActiveView != null  && _listener._listener != null)
                {
                    _listener?._listener.OnItemClick(_listener._currentlyActiveView, _listener._currentlyActivePosition);
                    return true;
                }
                else
                    return false;
            }

            public override void OnLongPress(MotionEvent e)
            {
                if (_listener._currentlyActiveView != null && _listener._listener != null)
                {
                    _listener._listener.OnItemLongPress(_listener._currentlyActiveView, _listener._currentlyActivePosition);
                }
            }
        }

        public bool OnInterceptTouchEvent(RecyclerView view, MotionEvent e)
        {
            try
            {
                // Recomputed on every event so gesture callbacks see the child under the latest
                // touch; a touch on empty space sets it to null, and the old position is kept but
                // ignored.
                _currentlyActiveView = view.FindChildViewUnder(e.GetX(), e.GetY());
                if (_currentlyActiveView != null)
                {
                    // This can be RecyclerView.NoPosition (-1) when the child has no adapter
                    // position; it is passed on unchanged.
                    _currentlyActivePosition = view.GetChildAdapterPosition(_currentlyActiveView);
                }
                _gestureDetector?.OnTouchEvent(e);
                Touch?.Invoke(view, e);
            }
            catch (Exception ex)
            {
                // Any failure while finding the child or dispatching gestures is reported and
                // swallowed, so the touch stream continues.
                AnalyticsHelper.Instance.SendException(typeof(RecyclerItemTouchListener), "Common gesture detector crash", ex);
            }

            // Returning false leaves the events to the RecyclerView, which is why OnTouchEvent has
            // an empty body.
            return false;
        }

        public event EventHandler<MotionEvent> Touch;

        public void OnRequestDisallowInterceptTouchEvent(bool touchAllowed) { }

        public void OnTouchEvent(RecyclerView view, MotionEvent motionEvent) { }

        public interface IOnItemClickListener
        {
            void OnItemClick(View view, int position);
            void OnItemLongPress(View view, int position);
        }
    }
}
