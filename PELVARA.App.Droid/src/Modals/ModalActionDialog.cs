/*
 * An abstract base for a non-cancelable list-choice dialog. OnCreateDialog inflates one shared
 * layout with a title, a RecyclerView and OK/Cancel buttons, and keeps references to these in
 * internal fields so subclasses can fill and read them. _messageTitle has to be set before the
 * dialog is created, because it is copied into the title TextView only once. By default both
 * buttons just dismiss the dialog, and subclasses override OkAction or Dismiss to act on the
 * choice.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using System;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Portable;

namespace PELVARA.App.Droid.Modals
{
    public abstract class ModalActionDialog<T> : AndroidX.Fragment.App.DialogFragment
    {
        #region private/protected fields
        internal string _messageTitle;
        internal View _view;
        internal RecyclerView _recyclerView;
        internal Button _okButton;
        internal Button _cancelButton;
        internal T[] _listData;
        #endregion

        #region Public methods
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With Cancelable false, back presses and outside touches do not close the dialog, so
            // only the two buttons can close it.
            Cancelable = false;
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            _view = Activity.LayoutInflater.Inflate(Resource.Layout.modal_action_dialog, null);
            _view.FindViewById<TextView>(Resource.Id.choosingpaymentmodal_maintext_text).Text = _messageTitle;
            _recyclerView = _view.FindViewById<RecyclerView>(Resource.Id.choosingpaymentmodal_payment_types_recycler_view);
            _okButton = _view.FindViewById<Button>(Resource.Id.choosingpaymentmodal_ok_button);
            _cancelButton = _view.FindViewById<Button>(Resource.Id.choosingpaymentmodal_cancel_button);
            // This overload matches the EventHandler signature, so it can be attached directly to
            // Click while still calling the fragment's own Dismiss().
            _cancelButton.Click += Dismiss;
            _cancelButton.Text = Strings.SharedCancelButton;
            _okButton.Click += OkAction;
            _okButton.Text = Strings.SharedOkButton;

            builder.SetView(_view);
            var result = builder.Create();
            // The transparent window background lets the inflated layout's own background show
            // instead of the default dialog frame.
            result.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Create has already built the dialog, so the builder's managed wrapper can be
            // released here.
            builder.Dispose();
            return result;
        }
        #endregion

        #region virtual methods
        public virtual void Dismiss(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// The default just closes the dialog, and subclasses override this to use the chosen item
        /// before dismissing.
        /// </summary>
        public virtual void OkAction(object sender, EventArgs e)
        {
            Dismiss();
        }
        #endregion
    }
}
