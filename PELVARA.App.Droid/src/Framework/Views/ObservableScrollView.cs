/*
 * A ScrollView that reports scroll and touch activity to one Callbacks listener set through
 * setCallbacks. Scroll changes pass on only the new vertical offset. Touch events report finger
 * down, and finger up or cancel, before the normal scrolling handling runs. With no listener, it
 * behaves as a plain ScrollView.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PELVARA.App.Droid.Framework.Views
{
    public class ObservableScrollView : ScrollView
    {

        private Callbacks mCallbacks;

        public ObservableScrollView (Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            base.OnScrollChanged(l, t, oldl, oldt);
            if (mCallbacks != null)
            {
                mCallbacks.OnScrollChanged(t);
            }
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {

            if (mCallbacks != null) {

                // Masking keeps only the action code, so the comparison ignores pointer index
                // bits. Other actions, such as Move, are not reported, and every event still
                // reaches base.OnTouchEvent.
                switch (ev.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Down:
                    {
                        mCallbacks.OnDownMotionEvent ();
                        break;
                    }
                      
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel: {
                        mCallbacks.OnUpOrCancelMotionEvent ();
                        break;
                    }
                }
            }

            return base.OnTouchEvent (ev);
        }

        /// <summary>
        /// Makes the protected vertical scroll range callable from outside the view.
        /// </summary>
        public new int ComputeVerticalScrollRange()
        {
            return base.ComputeVerticalScrollRange();
        }

        public void setCallbacks (Callbacks listener)
        {
            mCallbacks = listener;
        }

        public interface Callbacks
        {
            void OnScrollChanged (int scrollY);
            void OnDownMotionEvent ();
            void OnUpOrCancelMotionEvent ();
        }

    }
}
