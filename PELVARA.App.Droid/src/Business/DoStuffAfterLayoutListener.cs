/*
 * Runs a supplied action once, on the next global layout pass of a view's tree, then unregisters
 * itself from that view's tree observer and disposes its own Java peer.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace PELVARA.App.Droid.Business
{
    public class DoStuffAfterLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        View _view;
        Action StuffToDo;

        public DoStuffAfterLayoutListener(View view, Action stuffToDo)
        {
            _view = view;
            StuffToDo = stuffToDo;
        }
        public void OnGlobalLayout()
        {
            StuffToDo();

            if (_view != null)
                _view.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

            Dispose();
        }
    }
}
