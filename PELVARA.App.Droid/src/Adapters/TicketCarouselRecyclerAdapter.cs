using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Droid.CustomEventArgs;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Droid.Adapters
{
    /// <summary>
    /// The ticket tab's carousel: one card per ticket, in the order of Tickets, each drawn by the
    /// view holder for the ticket's status, and a last card saying there are no more tickets.
    /// Positions 0 to Tickets.Count - 1 are the tickets, so a ticket's index is its position.
    /// </summary>
    public class TicketCarouselRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type of the closing "no more tickets" card; tickets use their TicketStatus value.
        /// </summary>
        private const int EmptyViewType = -1;

        private List<BellaTicket> _tickets;

        /// <summary>
        /// The bound cards that run a timer, so the tab can stop and restart them all.
        /// </summary>
        private readonly List<ITimedTicket> _timedTickets = new List<ITimedTicket>();

        public event EventHandler<TicketClickedEventArgs> ActivateTicketClickedEventHandler = delegate { };
        public event EventHandler<TicketClickedEventArgs> TicketInfoClickedEventHandler = delegate { };
        public event EventHandler<TicketClickedEventArgs> SendTicketClickedEventHandler = delegate { };
        public event EventHandler TicketExpiredEventHandler = delegate { };

        public TicketCarouselRecyclerAdapter(List<BellaTicket> tickets)
        {
            _tickets = tickets ?? new List<BellaTicket>();
        }

        /// <summary>
        /// Setting the list redraws every card; a null list shows only the closing card.
        /// </summary>
        public List<BellaTicket> Tickets
        {
            get => _tickets;
            set
            {
                _tickets = value ?? new List<BellaTicket>();
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _tickets.Count + 1;

        public override int GetItemViewType(int position)
        {
            if (position >= _tickets.Count)
                return EmptyViewType;

            return (int)BellaTicketHelper.GetTicketType(_tickets[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            if (viewType == EmptyViewType)
                return new EmptyTicketViewHolder(inflater.Inflate(Resource.Layout.ticket_carousel_empty_item, parent, false));

            var itemView = inflater.Inflate(Resource.Layout.ticket_carousel_item, parent, false);
            BaseTicketCarouselViewHolder holder;

            switch ((TicketStatus)viewType)
            {
                case TicketStatus.Blacklisted:
                    var blacklisted = new BlacklistedTicketCarouselViewHolder(itemView);
                    blacklisted.TicketExpiredEventHandler += OnTicketExpired;
                    holder = blacklisted;
                    break;
                case TicketStatus.MultipleActivation:
                    var multiple = new MultipleTicketCarouselViewHolder(itemView);
                    multiple.TicketExpiredEventHandler += OnTicketExpired;
                    holder = multiple;
                    break;
                case TicketStatus.Scheduled:
                    holder = new ScheduledTicketCarouselViewHolder(itemView);
                    break;
                case TicketStatus.Inactive:
                    var unactivated = new UnactivatedTicketCarouselViewHolder(itemView);
                    unactivated.TicketExpiredEventHandler += OnTicketExpired;
                    holder = unactivated;
                    break;
                default:
                    var active = new ActiveTicketCarouselViewHolder(itemView);
                    active.TicketExpiredEventHandler += OnTicketExpired;
                    holder = active;
                    break;
            }

            // Subscribed once per card; the card raises them with the ticket of its latest Bind.
            holder.TicketInfoClickedEventHandler += (s, e) => TicketInfoClickedEventHandler?.Invoke(this, e);
            holder.ActivateClickedEventHandler += (s, e) => ActivateTicketClickedEventHandler?.Invoke(this, e);
            holder.SendClickedEventHandler += (s, e) => SendTicketClickedEventHandler?.Invoke(this, e);

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is EmptyTicketViewHolder empty)
            {
                empty.Bind();
                return;
            }

            // Timed cards start their timer in Bind; they are kept so ClearTimers can stop them.
            if (holder is ITimedTicket timed && !_timedTickets.Contains(timed))
                _timedTickets.Add(timed);

            ((BaseTicketCarouselViewHolder)holder).Bind(_tickets[position]);
        }

        /// <summary>
        /// Restarts the timers of the bound cards, e.g. when the tab is resumed.
        /// </summary>
        public void ActivateTimers()
        {
            foreach (var timed in _timedTickets)
                timed.StartTimer();
        }

        /// <summary>
        /// Stops every card's timer, e.g. when the tab is paused; the cards stay bound.
        /// </summary>
        public void ClearTimers()
        {
            foreach (var timed in _timedTickets)
                timed.StopTimer();
        }

        private void OnTicketExpired(object sender, EventArgs e)
        {
            TicketExpiredEventHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
