/*
 * Asks the user to confirm sending a ticket, using the modal_send_ticket_dialog layout. The
 * header, confirmation and description texts are fixed, and the phone number comes from the
 * constructor. It builds its whole view itself instead of using the inherited one, but reuses the
 * inherited OK and Cancel handlers, so OnConfirm and OnCancel behave as in ModalMessageDialog.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using PELVARA.App.Portable.Services;
using Android.Widget;

namespace PELVARA.App.Droid.Modals
{
    public class ModalSendTicketDialog : ModalMessageDialog
    {
        private string _phoneNo;

        /// <summary>
        /// With this constructor _phoneNo stays null, so the phone number field is shown empty.
        /// </summary>
        public ModalSendTicketDialog()
        {

        }

        public ModalSendTicketDialog(string phoneNo) : this()
        {
            _phoneNo = phoneNo;
        }

        /// <summary>
        /// The inherited OnCreateDialog is not called, so both buttons are always shown and the
        /// title and message come from Strings instead of constructor arguments.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Cancelable = false;

            AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.modal_send_ticket_dialog, null);
            view.FindViewById<TextView>(Resource.Id.tvTitle).Text = Portable.Strings.SendticketconfirmationmodalSendticketHeader;
            view.FindViewById<TextView>(Resource.Id.tvContent).Text = Portable.Strings.SendticketconfirmationmodalConfirmationText;
            view.FindViewById<TextView>(Resource.Id.tvDescription).Text = Portable.Strings.SendticketconfirmationmodalDescriptionText;
            view.FindViewById<TextView>(Resource.Id.tvPhoneNumber).Text = _phoneNo;

            Button cancelButton = view.FindViewById<Button>(Resource.Id.btnCancel);
            // Dismiss here binds to the inherited (object, EventArgs) handler, so tapping Cancel
            // raises OnCancel before the dialog closes.
            cancelButton.Click += Dismiss;
            cancelButton.Text = Portable.Strings.SharedCancelButton;

            Button okButton = view.FindViewById<Button>(Resource.Id.btnOk);
            okButton.Click += OnOkClick;
            okButton.Text = Portable.Strings.SharedOkButton;

            builder.SetView(view);
            var modal = builder.Create();
            modal.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
            builder.Dispose();

            return modal;
        }


    }
}
