/*
 * The adapter shows whatever list BellaTicketHelper returns. It picks one of three view types per
 * position: SentTicket entries get the sent holder, and every other entry is cast to BellaTicket
 * and split by IsBlacklisted. Only the used and blacklisted holders forward taps, so sent rows
 * raise no event. LoadUsedTickets swaps in the whole list and redraws every row.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.ApplicationModel;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// Purchase history: used tickets, tickets sent to another phone and locked tickets, newest
    /// first as BellaTicketHelper orders them. Tapping a used or locked ticket raises
    /// OnTicketReceiptClicked with that ticket.
    /// </summary>
    public class TicketReceiptAdapter : RecyclerView.Adapter
    {
        private const int UsedViewType = 0;
        private const int SentViewType = 1;
        private const int BlacklistedViewType = 2;

        /// <summary>
        /// Starts empty, so ItemCount is 0 until the first LoadUsedTickets has run on the main
        /// thread.
        /// </summary>
        private List<IUsedTicket> _tickets = new List<IUsedTicket>();

        public event EventHandler<TicketClickedEventArgs> OnTicketReceiptClicked = delegate { };

        public override int ItemCount => _tickets.Count;

        /// <summary>
        /// Reads the expired and sent tickets again; safe to call from any thread, as the list is
        /// swapped and redrawn on the main thread.
        /// </summary>
        public void LoadUsedTickets()
        {
            // The read happens on the calling thread. Only the swap and the notify are posted, so
            // the RecyclerView never sees the list change between its own calls.
            var tickets = BellaTicketHelper.Instance.GetExpiredAndSentTickets();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _tickets = tickets;
                NotifyDataSetChanged();
            });
        }

        public override int GetItemViewType(int position)
        {
            var ticket = _tickets[position];
            if (ticket is SentTicket)
                return SentViewType;

            // Every entry that is not a SentTicket must be a BellaTicket, or this cast throws.
            return ((BellaTicket)ticket).IsBlacklisted ? BlacklistedViewType : UsedViewType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ticket_receipt_item, parent, false);

            // The cases match the constants from GetItemViewType. An unrecognized type falls
            // through to the used-ticket holder.
            switch (viewType)
            {
                case SentViewType:
                    return new SentTicketReceiptHolder(itemView);
                case BlacklistedViewType:
                    var blacklisted = new BlacklistedTicketReceiptHolder(itemView);
                    // Re-raised with the adapter as sender, passing the holder's event args
                    // through unchanged.
                    blacklisted.OnTicketClick += (s, e) => OnTicketReceiptClicked?.Invoke(this, e);
                    return blacklisted;
                default:
                    var used = new TicketReceiptHolder(itemView);
                    used.TicketReceiptClickEventHandler += (s, e) => OnTicketReceiptClicked?.Invoke(this, e);
                    return used;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The holder type already fixes which cast fits this position, since it was created
            // from GetItemViewType for the same entry.
            switch (holder)
            {
                case SentTicketReceiptHolder sent:
                    sent.Bind((SentTicket)_tickets[position]);
                    break;
                case BlacklistedTicketReceiptHolder blacklisted:
                    blacklisted.Bind((BellaTicket)_tickets[position]);
                    break;
                case TicketReceiptHolder used:
                    used.Bind((BellaTicket)_tickets[position]);
                    break;
            }
        }
    }
}
