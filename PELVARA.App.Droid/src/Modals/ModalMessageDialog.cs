/*
 * Shows a non-cancelable confirmation dialog from the modal_message_dialog layout, with an
 * optional title, a message and OK and Cancel buttons. OnCreateDialog fills in the title or hides
 * it, optionally hides Cancel, wires both buttons and returns an AlertDialog whose window
 * background is transparent. OK raises OnConfirm and Cancel raises OnCancel, and both then close
 * the dialog. Subclasses build their own views but reuse OnOkClick and the Dismiss(object,
 * EventArgs) handler, so these events keep working for them.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using PELVARA.App.Portable;
using System;
using System.Timers;
using PELVARA.App.Droid.Modals;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Droid.Models;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Portable.Services;
using Android.Widget;
using Timer = System.Timers.Timer;

namespace PELVARA.App.Droid.Modals
{
    public class ModalMessageDialog : AndroidX.Fragment.App.DialogFragment
    {
        private string _messageTitle;
        private string _messageContent;
        private readonly bool _hideCancelButton;

        /// <summary>
        /// Both events start with empty handlers, so raising them with no subscriber does nothing.
        /// </summary>
        public event EventHandler OnConfirm = (a, b) => { };
        public event EventHandler OnCancel = (a, b) => { };

        /// <summary>
        /// With this constructor the title and message stay null, so the title row is hidden and
        /// the content text is empty.
        /// </summary>
        public ModalMessageDialog()
        {

        }

        public ModalMessageDialog(string title, string message, bool hideCancelButton = false) : this()
        {
            _messageTitle = title;
            _messageContent = message;
            _hideCancelButton = hideCancelButton;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Turning off Cancelable stops the back key and outside taps from closing the dialog,
            // so only its buttons can close it.
            Cancelable = false;

            AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.modal_message_dialog, null);

            // A null or empty title hides both the title and its divider, so no blank header or
            // stray line is left.
            if (!string.IsNullOrEmpty(_messageTitle))
            {
                var tvTitle = view.FindViewById<TextView>(Resource.Id.tvTitle);
                tvTitle.Text = _messageTitle;
            }
            else
            {
                view.FindViewById<View>(Resource.Id.dividerTitle).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.tvTitle).Visibility = ViewStates.Gone;
            }

            var tvContent = view.FindViewById<TextView>(Resource.Id.tvContent);
            tvContent.Text = _messageContent;

            if (_hideCancelButton)
            {
                view.FindViewById<Button>(Resource.Id.btnCancel).Visibility = ViewStates.Gone;
            }

            // Cancel is wired even when it is hidden; a hidden button simply cannot be tapped.
            Button cancelButton = view.FindViewById<Button>(Resource.Id.btnCancel);
            cancelButton.Click += Dismiss;
            cancelButton.Text = Strings.SharedCancelButton;

            Button okButton = view.FindViewById<Button>(Resource.Id.btnOk);
            okButton.Click += OnOkClick;
            okButton.Text = Strings.SharedOkButton;

            builder.SetView(view);
            var modal = builder.Create();
            // A transparent window background lets the inflated layout's own background show
            // instead of the default dialog frame.
            modal.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
            builder.Dispose();
            return modal;
        }

        protected virtual void OnOkClick(object sender, EventArgs e)
        {
            OnConfirm?.Invoke(this, e);
            Dismiss();
        }

        /// <summary>
        /// Disposes the timer that raised the event, then closes the dialog without raising
        /// OnCancel.
        /// </summary>
        protected virtual void OnTimeElapsed(object sender, ElapsedEventArgs e)
        {
            Timer t = sender as Timer;
            t.Dispose();
            Dismiss();
        }

        /// <summary>
        /// Click handler for Cancel, named as an overload of Dismiss: it raises OnCancel first and
        /// then closes the dialog.
        /// </summary>
        protected virtual void Dismiss(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
            Dismiss();
        }
    }
}
