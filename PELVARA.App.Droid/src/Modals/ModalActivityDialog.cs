/*
 * A non-cancelable progress dialog that shows a header and an optional content line over a
 * transparent window. Callers build it with the two-argument constructor and remove it with Close.
 * The parameterless and JNI constructors leave both texts null, so a dialog created that way shows
 * an empty header and hides the content line.
 */
using System;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace PELVARA.App.Droid.Modals
{
    public class ModalActivityDialog : AndroidX.Fragment.App.DialogFragment
    {
        private readonly string _messageTitle;
        private readonly string _messageContent;

        public ModalActivityDialog()
        {
        }

        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java instance of this
        /// fragment.
        /// </summary>
        protected ModalActivityDialog (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ModalActivityDialog(string messageTitle, string messageContent = "") : this()
        {
            _messageTitle = messageTitle;
            _messageContent = messageContent;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Cancelable = false;
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.modal_activity_dialog, null);
            view.FindViewById<TextView>(Resource.Id.progress_modal_header).Text = _messageTitle;
            // Null or empty content sets the TextView to Gone, so it takes no space and the header
            // stands alone.
            if (string.IsNullOrEmpty(_messageContent))
                view.FindViewById<TextView>(Resource.Id.progress_modal_content).Visibility = ViewStates.Gone;
            else
                view.FindViewById<TextView>(Resource.Id.progress_modal_content).Text = _messageContent;
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            builder.SetView(view);
            var result = builder.Create();
            result.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            builder.Dispose();
            return result;
        }

        public void Close()
        {
            // DismissAllowingStateLoss still closes the dialog after the activity has saved its
            // state, where plain Dismiss would throw. Dispose then releases the managed peer, so
            // the instance should not be reused.
            DismissAllowingStateLoss();
            Dispose();
        }
    }
}
