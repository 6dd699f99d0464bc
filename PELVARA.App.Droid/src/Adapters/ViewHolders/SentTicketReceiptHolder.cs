/*
 * Holder for one receipt line about a ticket that was sent to another person: the constructor
 * finds four text views and Bind fills them from a SentTicket. Nothing here reacts to clicks.
 */
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Extensions;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Extensions;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Adapters.ViewHolders
{
    public class SentTicketReceiptHolder : RecyclerView.ViewHolder
    {
        private Android.Widget.TextView _dateTextView;
        private Android.Widget.TextView _priceTextView;
        private Android.Widget.TextView _sentToTextView;
        private Android.Widget.TextView _nameTextView;

        public SentTicketReceiptHolder(Android.Views.View itemView) : base(itemView)
        {
            _nameTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.receipt_line_label);
            _dateTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.ReceiptDate);
            _priceTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.ReceiptPrice);
            _sentToTextView = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.ReceiptSentTo);
        }

        public void Bind(SentTicket sentTicket)
        {
            // The name line is the localised sent-ticket prefix, a space and the product name; the
            // recipient line below is built the same way from the "to" label and the phone number.
            _nameTextView.Text = $"{Strings.TransactionhistorycardSentTicketPrefix} {sentTicket.PruductName}";
            // Send time and price go through the shared formatting extensions for local date-time
            // and for price with currency.
            _dateTextView.Text = sentTicket.TicketSentTime.ToLocalDateTimeFormat();
            _priceTextView.Text = sentTicket.Price.ToDisplayPriceWithCurrency();
            _sentToTextView.Text = $"{Strings.TransactionhistorycardSentTicketTo} {sentTicket.TicketSentToPhoneNumber}";
        }
    }
}
